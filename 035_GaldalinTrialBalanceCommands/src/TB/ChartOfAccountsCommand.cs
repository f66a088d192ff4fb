/*
 * Opens the chart of accounts for the context's default trial balance workpaper and returns the
 * WorkpaperGuid that the orchestrator gives back. The out-parameter overload also reports whether
 * the orchestrator changed anything. It wraps InvokeInternal in TBStateMgr.Run under the
 * ChartOfAccounts process and passes results back through captured locals. The obsolete string
 * overload calls LoadChartofAccounts directly with no state manager. Both overloads apply the same
 * two checks before creating ChartOfAccountsOrchestrator.
 */
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;

namespace Galdalin.TrialBalance.Commands.TB
{
   public static class ChartOfAccountsCommand
   {
      [Obsolete("Shouldn't be used anymore")]
      public static string Invoke(ICommandContext commandContext)
      {
         if ( commandContext.NotEngagementWorkpaper )
            throw new ErrorMessageException(MessageId.WorkpaperIndex_SourceWorkpaperMissing);

         if ( !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict() )
            throw new ErrorMessageException(MessageId.NoTrialBalanceWorkpaper, MsgBoxStyle.Critical);

         // The result goes through two explicit casts, first to EntityGuid and then to string.
         return (string) (EntityGuid) new ChartOfAccountsOrchestrator(commandContext).LoadChartofAccounts(commandContext.BinderGuid, commandContext.DefaultTrialBalanceWorkpaperGuid);
      }

      public static WorkpaperGuid Invoke(ICommandContext commandContext, out bool refreshStatus)
      {
         WorkpaperGuid retValue = default(WorkpaperGuid);

         ICommandContext context = commandContext;
         bool refreshNeeded = false;
         // This starts as Guid.Empty, converted implicitly to WorkpaperGuid, and stays the return
         // value unless the lambda assigns it.
         WorkpaperGuid trialBalanceUponExit = Guid.Empty;

         TBStateMgr.Run(context,
                        TBProcess.ChartOfAccounts,
                        () =>  
                        {
                           trialBalanceUponExit = InvokeInternal(context, ref refreshNeeded);
                        });

         refreshStatus = refreshNeeded;
         retValue = trialBalanceUponExit;

         return retValue;
      }

      /// <summary>
      /// A ref parameter works here because the lambda passes the captured local refreshNeeded, not
      /// the outer out parameter.
      /// </summary>
      private static WorkpaperGuid InvokeInternal(ICommandContext commandContext, ref bool refreshStatus)
      {
         if ( commandContext.NotEngagementWorkpaper )
            throw new ErrorMessageException(MessageId.WorkpaperIndex_SourceWorkpaperMissing);

         if ( !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict() )
            throw new ErrorMessageException(MessageId.NoTrialBalanceWorkpaper, MsgBoxStyle.Critical);

         var orchestrator = new ChartOfAccountsOrchestrator(commandContext);
         var guid = orchestrator.Run(commandContext.DefaultTrialBalanceWorkpaperGuid);
         refreshStatus = orchestrator.Changed;
         return guid;
      }
   }
}
