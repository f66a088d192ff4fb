/*
 * Runs the import of a trial balance from another engagement in Excel. Inside a using block over
 * the Context instance, it builds the provider, BL and UI factories. It then checks that a
 * workbook is open, that a shared file room is not opened read-only, and the
 * AvailableOnlyInEngagement flag, before it runs the orchestrator. After a successful import with
 * auto refresh enabled, the workpaper is refreshed, and menus and toolbars are refreshed either
 * way once the orchestrator returns.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office.Properties;
using Galdalin.TrialBalance.BL.Utils;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.ImportEngagement;
using PostSharp.Patterns.Diagnostics;
using static Galdalin.TrialBalance.BL.Context;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class ImportEngagementTBCommandExcel
    {
        /// <summary>
        /// Import TB From other engagement entry point
        /// </summary>
        [Trace]
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // engagementContext is disposed when the block ends, including when a check below
            // throws.
            using (var engagementContext = Instance)
            {
                var importEngagementProviderFactory
                = new ImportEngagementBLFactory(engagementContext.EntityQueryFactory);

                var importEngagementBLFactory
                = new ImportEngagementBLOfficeFactory(importEngagementProviderFactory);


                var importEngagementUIFactory
                = new ImportEngagementUIFactory(importEngagementProviderFactory, importEngagementBLFactory);


                if (commandContext.Workbook == null)
                {
                    throw new ErrorMessageException(MessageId.ActionRequiresWorkpaperOpen);
                }

                var iTBLiveEditMgr = importEngagementProviderFactory.GetLiveEditManager();

                // The read-only check applies only when the file room is shared, and it reads
                // ActiveWorkbook rather than commandContext.Workbook.
                if (iTBLiveEditMgr.IsFileRoomShared())
                {
                    //check workbook readonly
                    if (commandContext.ExcelApp.ActiveWorkbook.ReadOnly)
                        throw new ErrorMessageException(MessageId.UnableToOpenInReadOnlyMode);
                }

                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.AvailableOnlyInAnEngagement);


                var importEngagementTbOrchestrator
                    = importEngagementUIFactory.GetImportOrchestrator(commandContext);

                importEngagementTbOrchestrator.RunWithStateMgr();

                if (importEngagementTbOrchestrator.ImportOk && TBSettings.GetAutoRefresh())
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);

                commandContext.RefreshMenusAndToolbars();
            }

        }
    }
}
