/*
 * Runs the classifications step for the binder's default trial balance workpaper inside
 * TBStateMgr.Run under TBProcess.Classifications. A ref flag tells the caller whether anything
 * changed. Invoke wraps InvokeInternal, which checks the context and binder before building a
 * ClassificationsOrchestrator.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;


namespace Galdalin.TrialBalance.Commands.TB
{
    public static class ClassificationsCommand
    {
        public static void Invoke(ICommandContext commandContext, ref bool refreshRequired)
        {
            // A ref parameter cannot be captured by a lambda, so its value is copied into a local
            // that the lambda updates, then copied back after Run returns.
            bool refreshNeeded = refreshRequired;
            TBStateMgr.Run(commandContext, TBProcess.Classifications,
            () =>
            {
                ClassificationsCommand.InvokeInternal(commandContext, ref refreshNeeded);
            });
            refreshRequired = refreshNeeded;
        }

        private static void InvokeInternal(ICommandContext commandContext, ref bool refreshRequired)
        {
            if (commandContext.NotEngagementWorkpaper)
            {
                throw new ErrorMessageException(MessageId.ClassificationsNotAllowedWhenWorkpaperNotAvailableInEngagement);
            }
            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
            {
                throw new ErrorMessageException(MessageId.ClassificationsAndTrialBalancesNeeded);
            }


            var orchestrator = new ClassificationsOrchestrator(commandContext);
            orchestrator.Run(commandContext.DefaultTrialBalanceWorkpaperGuid);
            // The caller's incoming flag value is replaced by the orchestrator's Changed result.
            refreshRequired = orchestrator.Changed;
        }
    }


}
