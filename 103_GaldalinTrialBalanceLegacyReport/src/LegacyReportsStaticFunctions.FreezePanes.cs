// LegacyReportsStaticFunctions.FreezePanes: called by the legacy reports once a sheet is built (after they select the
// cell to split at), declared nowhere in the tree. Activates the sheet with that index and freezes its window's panes
// anew at the sheet's selection. SetTBSheetsName is also called with the sheet type code cast to 117's SheetType: that
// overload names the sheets by the same code.
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        internal static void FreezePanes(int iSheet)
        {
            ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Activate();
            LegacyReportsGlobalVariables.oxlAPP.ActiveWindow.FreezePanes = false;
            LegacyReportsGlobalVariables.oxlAPP.ActiveWindow.FreezePanes = true;
        }

        internal static void SetTBSheetsName(Galdalin.TrialBalance.Infrastructure.Enums.SheetType sheetType, _Workbook workbook)
        {
            SetTBSheetsName((SheetType)(int)sheetType, workbook);
        }
    }
}
