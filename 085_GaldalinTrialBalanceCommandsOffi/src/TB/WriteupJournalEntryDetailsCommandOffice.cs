/*
 * Runs the shared write-up of journal entry details from Word or Excel, each overload with its own
 * ValidateContext. The Word checks reject a null context, a context reporting
 * AvailableOnlyInEngagement, a workpaper in trash or conflict and a missing TB license. The shared
 * command then runs under a Word wait cursor, and focus returns to the active window. The Excel
 * check only requires an open workbook. The shared command sets a flag by reference there, and a
 * workpaper refresh follows when that flag is set and auto refresh is on.
 */
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Office;
using PostSharp.Patterns.Diagnostics;
using Word = Microsoft.Office.Interop.Word;
using Galdalin.TrialBalance.BL.Queries;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static class holding the WriteupJournalEntryDetailsCommandOffice command logic
    /// </summary>
    public static class WriteupJournalEntryDetailsCommandOffice
    {
        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextWord commandContext)
        {
            // Validate before invoking the common function.
            commandContext.WordApp.System.Cursor = Word.WdCursorType.wdCursorNormal;

            ValidateContext(commandContext);

            // The using block ends the wait cursor scope whether the shared command returns or
            // throws, before focus is set.
            using (new ScopeWordWaitCursor(commandContext.WordApp))
            {
                var workpaperUpdated = false;
                // workpaperUpdated is filled by the shared command but never read, since the Word
                // path has no refresh step.
                Galdalin.TrialBalance.Commands.TB.WriteupJournalEntryDetailsCommand.Invoke(commandContext, ref workpaperUpdated);
            }

            commandContext.WordApp.ActiveWindow.SetFocus();
        }

        private static void ValidateContext(ICommandContextWord commandContext)
        {
            // This null check comes before any member access, so a null context raises the generic
            // write-up error instead of a NullReferenceException.
            if (commandContext == null)
                throw new ErrorMessageException(MessageId.WritingupJournalEntryDetailsErrorGeneric);

            //if in binder show error
            if (commandContext.AvailableOnlyInEngagement)
                throw new ErrorMessageException(MessageId.WritingupJournalEntryDetailsErrorGeneric);

            //if workpaper is in attic, it cannot be edited, show error
            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.CannotPerformThisActionInWorkpaperInAttic, MsgBoxStyle.Critical);

            //check for the license
            if (!LicenseEntityQueries.HasTBLicense())
                throw new Galdalin.TrialBalance.Infrastructure.ErrorMessageException(Galdalin.TrialBalance.Infrastructure.MessageId.ErrorLicenseExpired);
        }


        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextExcel commandContext)
        {
            // Overload resolution picks the Excel ValidateContext, so the license, engagement and
            // trash checks of the Word path do not run here.
            ValidateContext(commandContext);

            var isWorkpaperRefreshNeeded = false;
            Galdalin.TrialBalance.Commands.TB.WriteupJournalEntryDetailsCommand.Invoke(commandContext, ref isWorkpaperRefreshNeeded);

            if (isWorkpaperRefreshNeeded && Galdalin.TrialBalance.Infrastructure.TBSettings.GetAutoRefresh())
            {
                WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
            }
        }

        private static void ValidateContext(ICommandContextExcel commandContext)
        {
            if (commandContext.Workbook == null)
                throw new ErrorMessageException(MessageId.ExcelWorkbookNotOpen);
        }
    }
}
