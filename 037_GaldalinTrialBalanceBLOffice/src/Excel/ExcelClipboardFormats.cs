/*
 * Tests whether a list of Excel clipboard formats includes a given XlClipboardFormat by converting
 * each entry to an int and comparing it with the enum's value. Any exception is traced and
 * rethrown.
 */
namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using System;
    using System.Linq;

    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;

	public class ExcelClipboardFormats
	{
		public static bool ContainsFormat(Array clipboardFormatArray, global::Microsoft.Office.Interop.Excel.XlClipboardFormat format)
		{
			try
			{
				if (clipboardFormatArray != null)
				{
					return clipboardFormatArray.Cast<object>().Any(cf => ((int)format == ConvertExcelClipboardFormatToInt(cf)));
				}
				else
				{
					return false;
				}
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
        }

		private static int ConvertExcelClipboardFormatToInt(object clipboardFormat)
		{
			try
			{
				// The unboxing cast needs each entry to be a boxed double, so an entry of any
				// other type throws InvalidCastException here.
				return System.Convert.ToInt32((double)clipboardFormat);
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}
	}
}
