/*
 * Creates a workpaper note for the context's binder and workpaper GUIDs through AutoAppProxy, but
 * only after ValidateContext passes.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.WM
{
   public static class WorkpaperNoteCreateCommand
   {
      public static void Invoke(ICommandContext commandContext)
      {
         ValidateContext(commandContext);
         AutoAppProxy.CreateWPNote(commandContext.BinderGuid, commandContext.WorkpaperGuid);
      }

      /// <summary>
      /// The checks run in order and the first failure throws, so CreateWPNote is never reached on
      /// failure.
      /// </summary>
      private static void ValidateContext(ICommandContext commandContext)
      {
         if ( commandContext.AvailableOnlyInEngagement )
            throw new ErrorMessageException(MessageId.WorkpaperNotes_AvailableOnlyInEngagement);

         // Workpaper is dereferenced directly, so it must be set on the context when this runs.
         if ( commandContext.Workpaper.IsInTrashOrConflict )
            throw new ErrorMessageException(MessageId.WorkpaperNotes_NotValidFromWorkpaperInTrash);

         if ( commandContext.Binder.IsFinalized )
            throw new ErrorMessageException(MessageId.WorkpaperNotes_NotValidFromWorkpaperInFinalizedEngagement);
      }
   }
}
