/*
 * Handles selection changes in the workbook's view and grouping-list pickers, coming either from
 * command-bar combo boxes or from the ribbon. Each handler first saves the chosen id or name
 * through ExcelCommandBarHelper and then refreshes the workpaper with all three refresh flags
 * false.
 */
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Commands.Office.WM;

namespace Galdalin.TrialBalance.Commands.Office.TB;

public static class ComboBoxCommandExcel
{
    public static void ViewChanged(ICommandContextExcel commandContext)
    {
        // The selected id is read from the command-bar combo box and saved before the workpaper
        // refresh runs.
        ExcelCommandBarHelper.SaveViewId(commandContext, ExcelCommandBarHelper.GetSelectedViewId(commandContext));
        WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
    }

    public static void GroupingListChanged(ICommandContextExcel commandContext)
    {
        ExcelCommandBarHelper.SaveGroupingListId(commandContext,
           ExcelCommandBarHelper.GetSelectedGroupingListId(commandContext));
        WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
    }

    public static void ViewChangedRibbon(ICommandContextExcel commandContext, string viewName)
    {
        // The ribbon passes the view name in directly, so the helper does not read a selected id
        // from a combo box.
        ExcelCommandBarHelper.SaveViewId_Ribbon(commandContext, viewName);
        WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
    }

    public static void GroupingListChangedRibbon(ICommandContextExcel commandContext, string groupingListName)
    {
        ExcelCommandBarHelper.SaveGroupingListId_Ribbon(commandContext, groupingListName);
        WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
    }
}
