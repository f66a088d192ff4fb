/*
 * Copies font settings between an Excel Font and a FontInformation. Capture reads them, converting
 * the COM values to double, int and bool, and rethrows any failure after tracing it. Apply writes
 * each value back through its own call to ExceptionDiscard.Ignore, and its outer catch only
 * traces, so Apply never rethrows.
 */
namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using System;

    using FontInformation = BL.FontInformation;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.CommonLibrary.Tracing;

	public class ExcelFontInformation
	{
        public FontInformation Capture(Microsoft.Office.Interop.Excel.Font font)
		{
			try
			{
				FontInformation info = new FontInformation();
				info.FontName = font.Name;
				info.FontSize = Convert.ToDouble(font.Size);
				info.ColorIndex = Convert.ToInt32(font.ColorIndex);
				info.FontStyle = font.FontStyle;
				info.Underline = font.Underline;
				info.Bold = Convert.ToBoolean(font.Bold);
				return info;
			}
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
                throw;
			}
		}

        public void Apply(FontInformation info, Microsoft.Office.Interop.Excel.Font font)
		{
			try
			{
				ExceptionDiscard.Ignore<object>(() =>
				{
					// The lambda returns the assigned value so that it fits the Ignore<object>
					// overload, which takes a value-returning delegate.
					return font.Name = info.FontName;
				});
            
				ExceptionDiscard.Ignore<object>(() =>
				{
					return font.Size = info.FontSize;
				});
            
				ExceptionDiscard.Ignore(() =>
				{
					font.SetColorIndexSafely(info.ColorIndex);
				});
            
				ExceptionDiscard.Ignore<object>(() =>
				{
					return font.FontStyle = info.FontStyle;
				});
            
				ExceptionDiscard.Ignore<object>(() =>
				{
					return font.Underline = info.Underline;
				});
            
				ExceptionDiscard.Ignore(() =>
				{
					font.SetBoldSafely(info.Bold);
				});
            }
			catch (Exception exc)
			{
                GaldalinTrace.WriteException(exc);
			}
		}
	}
}
