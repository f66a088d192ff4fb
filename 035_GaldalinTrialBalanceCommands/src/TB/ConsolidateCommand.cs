/*
 * Opens consolidation once the binder holds a consolidated trial balance outside trash or
 * conflict, returning whatever ConsolidateOrchestrator.RunWithStateMgr reports.
 */
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.ExceptionManagement;
using Galdalin.TrialBalance.UI.MVP.Consolidate;


namespace Galdalin.TrialBalance.Commands.TB
{
    public static class ConsolidateCommand
    {

        /// <summary>
        /// The aspect is configured with FlowBehavior.ReturnDefaultValue and ReturnValue false, the
        /// value set for the caller when an exception such as the one below is handled.
        /// </summary>
        [ExceptionManager(FlowBehavior = FlowBehavior.ReturnDefaultValue, ReturnValue = false)]
        public static bool Invoke(ICommandContext commandContext)
        {
            if (!commandContext.Binder.HasConsolidatedTrialBalanceNotInTrashOrConflict())
            {
                throw new ErrorMessageException(MessageId.ConsolidatedTrialBalancesNeeded);
            }

            return new ConsolidateOrchestrator(commandContext).RunWithStateMgr();
        }
    }
}
