/*
 * Switches Excel's events, automatic calculation, screen updating and status bar on or off
 * together.
 */
using System;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    using Excel = Microsoft.Office.Interop.Excel;

    public static class ExcelMessageHandler
    {
        [Obsolete("Use Scoped Classes Under Galdalin.CommonLibrary.Office.Excel")]
        public static void EnableExcelMsgHandler(Excel._Application excelApp, bool bEnable)
        {
            excelApp.EnableEvents = bEnable;
            // With false, formulas stop recalculating until this is called again with true.
            excelApp.Calculation = bEnable ? Excel.XlCalculation.xlCalculationAutomatic : Excel.XlCalculation.xlCalculationManual;
            excelApp.ScreenUpdating = bEnable;
            excelApp.StatusBar = bEnable;
        }
    }
}
