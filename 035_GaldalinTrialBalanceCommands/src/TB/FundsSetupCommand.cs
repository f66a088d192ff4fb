/*
 * Runs the funds setup workflow under TBStateMgr.Run with TBProcess.FundsSetup and returns a
 * workpaper id. That id is the default trial balance workpaper when FundsSetupOrchestrator.Run
 * reports success, otherwise an empty WorkpaperGuid.
 */
using PostSharp.Aspects;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.Infrastructure.Services;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;


namespace Galdalin.TrialBalance.Commands.TB
{
    public static class FundsSetupCommand
    {

        public static WorkpaperGuid Invoke(ICommandContext commandContext)
        {
            // Starts as an empty WorkpaperGuid, which is what the caller receives unless the
            // lambda assigns the result of InvokeInternal.
            var result = new WorkpaperGuid();
            TBStateMgr.Run(commandContext, TBProcess.FundsSetup,
            () =>
            {
                result = InvokeInternal(commandContext);
            });
            return result;
        }

        private static WorkpaperGuid InvokeInternal(ICommandContext commandContext)
        {
            if (!commandContext.Binder.HasFundTrialBalanceNotInTrashOrConflict())
            {
                // Thrown with MsgBoxStyle.Critical when no fund trial balance is available, so the
                // orchestrator is not created.
                throw new ErrorMessageException(MessageId.ClassificationsAndTrialBalancesNeeded, MsgBoxStyle.Critical);
            }

            if (!new FundsSetupOrchestrator(commandContext).Run())
            {
                return new WorkpaperGuid();
            }

            return commandContext.DefaultTrialBalanceWorkpaperGuid;
        }
    }
}
