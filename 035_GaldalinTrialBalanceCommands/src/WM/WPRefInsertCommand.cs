/*
 * Opens the workpaper reference insert UI in one of two ways. It opens non-modally for a column
 * and account number, or modally with one workpaper GUID excluded. In both cases it passes the
 * caller's delegate through to WPRefInsertOrchestrator. Both entry points reject contexts that
 * aren't engagement workpapers before creating the orchestrator, and neither uses TBStateMgr.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.Commands.WM
{
   public static class WPRefInsertCommand
   {
      public static void InvokeNonmodal(ICommandContext commandContext, int iColumnID, string sAccountNumber, WPRefInsertPresenter.DelegateInsertWPRefAction delegateInsertWPRefAction)
      {
         if ( commandContext.NotEngagementWorkpaper )
            throw new ErrorMessageException(MessageId.WorkpaperIndex_SourceWorkpaperMissing);

         // The same context goes to both the constructor and LaunchNonmodal.
         new WPRefInsertOrchestrator(commandContext).LaunchNonmodal(commandContext, iColumnID, sAccountNumber, delegateInsertWPRefAction);
      }

      public static void InvokeModal(ICommandContext commandContext, string wpGuidToExclude, WPRefInsertPresenter.DelegateInsertWPRefAction delegateInsertWPRefAction)
      {
         if ( commandContext.NotEngagementWorkpaper )
            throw new ErrorMessageException(MessageId.WorkpaperIndex_SourceWorkpaperMissing);

         new WPRefInsertOrchestrator(commandContext).LaunchModal(commandContext, wpGuidToExclude, delegateInsertWPRefAction);
      }
   }
}
