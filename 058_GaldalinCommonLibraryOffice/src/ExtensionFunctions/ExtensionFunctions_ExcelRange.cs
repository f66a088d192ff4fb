/*
 * Turns two Excel interop range calls into calls that do not throw. If SpecialCells fails, the
 * result is null. A cell whose value cannot be typed, or is not a number, gives false.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using PostSharp;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary.Office.ExtensionFunctions
{
    [Log]
    [MethodExceptionLog]
    public static class ExtensionFunctions_ExcelRange
    {
        public static Microsoft.Office.Interop.Excel.Range GetSpecialCellsSafely(this Microsoft.Office.Interop.Excel.Range range, Microsoft.Office.Interop.Excel.XlCellType cellType)
        {
            Microsoft.Office.Interop.Excel.Range res = null;
            try
            {
                // Any exception from SpecialCells leaves res null, for example when no cell of the
                // requested type exists.
                res = range.SpecialCells(cellType);
            }
            catch (Exception)
            {
            }
            return res;
        }

        public static bool IsNumeric(this Microsoft.Office.Interop.Excel.Range range)
        {
            bool ret = false;
            try
            {
                // An empty cell has a null Value2, so GetType throws and ret stays false. The
                // SByte to Decimal range holds only numeric type codes, so a double counts as
                // numeric but a string or bool does not.
                TypeCode tc = Type.GetTypeCode(range.Value2.GetType());
                ret = tc >= TypeCode.SByte && tc <= TypeCode.Decimal;
            }
            catch (Exception)
            {
            }
            return ret;
        }
    }
}
