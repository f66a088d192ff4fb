// ExtensionFunctions_ExcelInterior: the safe colour-index setter for a range's interior that 103's legacy reports
// call (Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelInterior.SetColorIndexSafely); declared nowhere in the
// tree. As its font twin (ExtensionFunctions_ExcelFont): writes only when the index differs or reads mixed (DBNull).
using System;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.CommonLibrary.Office
{
    public static class ExtensionFunctions_ExcelInterior
    {
        public static void SetColorIndexSafely(this Interior interior, int colorIndex)
        {
            if (Convert.IsDBNull(interior.ColorIndex)
                || Convert.ToInt32(interior.ColorIndex) != colorIndex)
            {
                interior.ColorIndex = colorIndex;
            }
        }

        /// <summary>Constants members (xlNone, xlAutomatic) are passed as their integer value.</summary>
        public static void SetColorIndexSafely(this Interior interior, Constants colorIndex)
        {
            SetColorIndexSafely(interior, (int)colorIndex);
        }
    }
}
