// The menu bar 085's tickmark toolbar command takes from Excel's MenuBars to uncheck its menu item; declared nowhere in
// the tree. 037 and 058 index the same worksheet menu bar by XlSheetType.xlWorksheet (Excel's xlWorksheet, -4167).
namespace Galdalin.TrialBalance.Commands.Office
{
    internal enum XlMenuBarType
    {
        xlWorksheetMenuBar = (int)Microsoft.Office.Interop.Excel.XlSheetType.xlWorksheet
    }
}
