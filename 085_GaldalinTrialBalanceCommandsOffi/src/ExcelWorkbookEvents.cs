using System;
using System.Collections.Generic;

using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office
{
    public static class ExcelWorkbookEvents
    {
        /// <summary>
        /// Keys are BinderGuid and WorkpaperGuid concatenated, so a trial balance is tracked per
        /// binder; the list is never cleared and only grows during the session.
        /// </summary>
        static List<string> TrialBalancesActivatedAtLeastOnce;

        static ExcelWorkbookEvents()
        {
            {
                TrialBalancesActivatedAtLeastOnce = new List<string>();
            }
        }

        internal static void WorkbookActivate(ICommandContextExcel commandContext)
        {
            try
            {
                // --- For 'Deploy Excel Ribbon' ---
                // See ExcelCommands class in BL.Office assembly for 'Deploy Excel Ribbon' VBA code that is required at the time of an XLA release.

                // Perf: rib: Constructing ribbon machinery ~20ms.
                ExcelCommandBarHelper.CreateMenusAndToolbars(commandContext.ExcelApp);

                // Perf: rib: QueryCommand entry for each ribbon button (about 40 following)
                ExcelCommandBarHelper.RefreshMenusAndToolbars(commandContext);

                // Ribbon construction and refresh above run for every workbook, including ones
                // that are not workpapers.
                if (!commandContext.IsWorkpaper)
                    return;

                if (!commandContext.Workpaper.IsTrialBalance)
                    return;

                // Since we do not know 100% of the time if the trial balance was refreshed recently,
                // do it at most once, during the user's session (so just remember the trial balance names activated).
                // NOTE: This also protects against an endless loop because the code below insert or removes a defined name,
                // which caused Excel to immediately call WorkbookActivate again.
                if (TrialBalancesActivatedAtLeastOnce.Contains(commandContext.BinderGuid + commandContext.WorkpaperGuid))
                {
                    // The first activation of a trial balance only records its key; a refresh on
                    // auto-refresh can happen only from the second activation on.
                    bool refreshNeed = ExcelCommandBarHelper.IsRefreshNeed(commandContext);
                    // Non-short-circuit '&' means IsRefreshNeed is evaluated even when
                    // auto-refresh is off; it was already computed above either way.
                    if (TBSettings.GetAutoRefresh() & refreshNeed)
                        WorkpaperRefreshCommandExcel.Invoke(commandContext, false, true);
                }
                else
                    TrialBalancesActivatedAtLeastOnce.Add(commandContext.BinderGuid + commandContext.WorkpaperGuid);
            }
            catch
            {
                throw;
            }
        }
    }
}
