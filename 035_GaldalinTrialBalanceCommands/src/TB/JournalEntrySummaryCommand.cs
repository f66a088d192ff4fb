/*
 * Opens the journal entry summary for a selected journal entry type and link inside TBStateMgr.Run
 * under TBProcess.JournalEntrySummary. An out flag reports whether a refresh is needed.
 * InvokeInternal validates first, then runs a JournalEntrySummaryOrchestrator and copies out its
 * RefreshNeeded value.
 */
using System.Linq;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.UI.MVP.JournalEntrySummary;


namespace Galdalin.TrialBalance.Commands.TB
{
    public static class JournalEntrySummaryCommand
    {
        public static void Invoke(ICommandContext commandContext, int selectedJeType, string baseLink,
            out bool refreshNeeded)
        {
            // An out parameter cannot be used inside a lambda, so the lambda writes to this local,
            // which starts false and is copied out after Run returns.
            bool refreshNeededTemp = false;
            TBStateMgr.Run(commandContext, TBProcess.JournalEntrySummary,
            () =>
            {
                JournalEntrySummaryCommand.InvokeInternal(commandContext, selectedJeType, baseLink, out refreshNeededTemp);
            });
            refreshNeeded = refreshNeededTemp;
        }

        private static void InvokeInternal(ICommandContext commandContext, int selectedJeType, string baseLink,
            out bool refreshNeeded)
        {
            Validate(commandContext, selectedJeType);

            var orchestrator = new JournalEntrySummaryOrchestrator
                (commandContext);

            orchestrator.Run(selectedJeType, baseLink);
            refreshNeeded = orchestrator.RefreshNeeded;
        }

        private static void Validate(ICommandContext commandContext,
            int selectedJeType)
        {
            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
            {
                throw new ErrorMessageException(MessageId.ClassificationsAndTrialBalancesNeeded);
            }
            if (!LicenseEntityQueries.HasTBLicense())
            {
                throw new ErrorMessageException(MessageId.LicenseNeeded);
            }
            // Types 0 and 9998 skip the column check. Any other value must match a column id in
            // one of the default trial balance's views; for example, 12 with no view column of id
            // 12 throws NoJournalEntriesPresentYet.
            if (selectedJeType != 0 && selectedJeType != 9998)
            {
                //Verify if the selectedJeType is a custom column in TB
                ITrialBalanceEntity trialBalance = commandContext.Binder.GetTrialBalance(commandContext.DefaultTrialBalanceWorkpaperGuid);
                // When no trial balance is returned for the default workpaper, the check is
                // skipped and validation passes.
                if (trialBalance != null &&
                    (!trialBalance.Tbviews.Any(v => v.ViewColumns.Any(vc => vc.Column.Id == selectedJeType))))
                {
                    throw new ErrorMessageException(MessageId.NoJournalEntriesPresentYet);
                }
            }
        }
    }
}
