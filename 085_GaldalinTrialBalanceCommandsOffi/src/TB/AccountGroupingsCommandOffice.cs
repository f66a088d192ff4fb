/*
 * Runs the account-groupings process from either Word or Excel. Each public Invoke hands a private
 * routine to TBStateMgr.Run under TBProcess.AccountGroupings. That routine throws
 * ErrorMessageException at the first failed precondition; otherwise it builds an
 * AccountGroupingsOrchestrator and runs it. The Excel path starts the orchestrator from the
 * grouping list id held by ExcelCommandBarHelper and reads back NeedsRefresh and GroupingListId.
 * After the state manager returns, it uses them to repopulate the grouping combo box and, if
 * enabled, refresh the workpaper.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Word = Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class AccountGroupingsCommandOffice
    {
        public static void Invoke(ICommandContextWord commandContext)
        {
            commandContext.WordApp.System.Cursor = Word.WdCursorType.wdCursorNormal;
            TBStateMgr.Run(commandContext, TBProcess.AccountGroupings, () => { InvokeInternal(commandContext); });
            // Focus goes back to Word's active window only when TBStateMgr.Run returns without
            // throwing.
            commandContext.WordApp.ActiveWindow.SetFocus();
        }

        private static void InvokeInternal(ICommandContextWord commandContext)
        {
            // Checks run in this order, so only the first failing condition decides which message
            // is raised. The Word path also checks the workpaper's trash or conflict state and the
            // TB license, which the Excel path does not.
            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.ErrOperationOnlyAvailableInEngagement);

            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.ErrWPIsConflictOrTrash, MsgBoxStyle.Critical);

            if (!LicenseEntityQueries.HasTBLicense())
                throw new ErrorMessageException(MessageId.ErrNoLicense);

            if (commandContext.NotEngagementWorkpaper)
                throw new ErrorMessageException(MessageId.ErrWPNotEngagement);

            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
                throw new ErrorMessageException(MessageId.ErrForceReinsertTBCannotBeBlank, MsgBoxStyle.Critical);

            var orchestrator = new AccountGroupingsOrchestrator(commandContext);
            // Word passes -1 instead of a current grouping list id.
            orchestrator.Run(-1);
        }

        public static void Invoke(ICommandContextExcel commandContext)
        {
            // The anonymous delegate captures these locals, and they keep these defaults unless
            // InvokeInternal returns normally.
            var refreshNeeded = false;
            var groupingListId = -1;
            TBStateMgr.Run(commandContext, TBProcess.AccountGroupings,
                delegate { InvokeInternal(commandContext, out refreshNeeded, out groupingListId); });

            // Example: if the orchestrator ends on list 5 while the combo box still holds 3, the
            // ids differ, so the combo box is rebuilt around 5. An auto-refresh follows only when
            // TBSettings has it on.
            if (refreshNeeded || groupingListId != ExcelCommandBarHelper.GroupingListId)
            {
                ExcelCommandBarHelper.PopulateGroupingListComboBox(commandContext, groupingListId);
                if (TBSettings.GetAutoRefresh())
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
            }
        }

        private static void InvokeInternal(ICommandContextExcel commandContext, out bool refreshNeeded,
            out int groupingListId)
        {
            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.ErrOperationOnlyAvailableInEngagement);

            if (commandContext.NotEngagementWorkpaper)
                throw new ErrorMessageException(MessageId.ErrWPNotEngagement);

            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
                throw new ErrorMessageException(MessageId.ErrForceReinsertTBCannotBeBlank, MsgBoxStyle.Critical);

            var orchestrator = new AccountGroupingsOrchestrator(commandContext);
            // The orchestrator starts from the grouping list currently shown in the Excel command
            // bar.
            orchestrator.Run(ExcelCommandBarHelper.GroupingListId);

            // The out values are assigned only after Run returns, so they reflect the
            // orchestrator's final state.
            refreshNeeded = orchestrator.NeedsRefresh;
            groupingListId = orchestrator.GroupingListId;
        }
    }
}
