/*
 * Validates the context and then starts QuickLinkActivateUpdatesOrchestrator, which goes through
 * its own RunWithStateMgr rather than a TBStateMgr.Run call here.
 */
using System;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.MVP.QuickLinkActivateUpdate;

namespace Galdalin.TrialBalance.Commands.TB
{
   public static class QuickLinkActivateUpdatesCommand
   {
      public static void Invoke(ICommandContext commandContext)
      {
         Validate(commandContext);

         new QuickLinkActivateUpdatesOrchestrator(commandContext).RunWithStateMgr();
      }

      private static void Validate([NotNull] ICommandContext commandContext)
      {
         // The null check must come first because the next check dereferences
         // commandContext.Binder.
         if ( commandContext == null )
            throw new ArgumentNullException("commandContext");

         if ( commandContext.Binder.IsFinalized )
            throw new ErrorMessageException(MessageId.WorkpaperLinks_NotAvailableForFinalizedEngagement);
      }
   }
}
