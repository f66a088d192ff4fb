/*
 * Calls JournalEntryLinks.RefreshAll inside TBStateMgr.Run under the JournalEntryLinksRefresh
 * process. Validation runs inside the lambda, so any validation error is raised while the state
 * manager is running.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.TB
{
   public class JournalEntryLinksRefreshAllCommand
   {
      /// <summary>
      /// Requires a trial balance that is not in trash or conflict, then a TB license, and throws
      /// at the first check that fails.
      /// </summary>
      private static void Validate(ICommandContext commandContext)
      {
         if ( !commandContext.Binder.HasTrialBalanceNotInTrashOrConflict() )
            throw new ErrorMessageException(MessageId.NoTrialBalanceWorkpaper);

         if ( !LicenseEntityQueries.HasTBLicense() )
            throw new ErrorMessageException(MessageId.LicenseSessionNotAvailable);
      }

      public static void Invoke(ICommandContext commandContext)
      {
         ICommandContext context = commandContext;
         TBStateMgr.Run(context, TBProcess.JournalEntryLinksRefresh, () => InvokeInternal(context));

      }

      private static void InvokeInternal(ICommandContext commandContext)
      {
         Validate(commandContext);

         JournalEntryLinks.RefreshAll(commandContext);
      }
   }
}
