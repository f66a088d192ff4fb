/*
 * Runs the account groupings workflow inside TBStateMgr.Run under the GroupsAccountWorkpaper
 * process and reports whether the caller should refresh. Invoke copies its arguments into locals
 * for the lambda to capture, because C# lambdas can't capture ref parameters. InvokeInternal
 * checks the context, runs AccountGroupingsOrchestrator, and returns its NeedsRefresh flag.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.Commands.TB
{
   public static class AccountGroupingsCommand
   {
      public static void Invoke(ICommandContext commandContext, int iGroupingListId, ref bool refreshStatus)
      {
         ICommandContext context = commandContext;
         var groupingId = iGroupingListId;
         bool refreshNeeded = false;

         TBStateMgr.Run(context, TBProcess.GroupsAccountWorkpaper, () =>  
                                                                      {
                                                                         refreshNeeded = InvokeInternal(context, groupingId);
                                                                      });
         // This is written only after Run returns, so if Run throws, the exception propagates and
         // refreshStatus is never assigned.
         refreshStatus = refreshNeeded;
      }

      private static bool InvokeInternal(ICommandContext commandContext, int iGroupingListId)
      {
         var bRefreshStatus = false;

         // The checks run in order before the orchestrator is built, and the first failing one
         // throws.
         if ( commandContext.NotEngagementWorkpaper )
            throw new ErrorMessageException(MessageId.WorkpaperIndex_SourceWorkpaperMissing);

         if ( !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict() )
            throw new ErrorMessageException(MessageId.NoTrialBalanceWorkpaper);

         var orchestrator = new AccountGroupingsOrchestrator(commandContext);
         orchestrator.Run(iGroupingListId);
         bRefreshStatus = orchestrator.NeedsRefresh;

         return bRefreshStatus;
      }
   }
}
