/*
 * Runs the shared journal entry details command from Word or Excel, after rejecting binder
 * workbooks and workpapers in trash or conflict. Both hosts use the same Validate. Word passes no
 * base link, ignores the updated flag and then restores window focus. In Excel a base link can be
 * supplied, and the workpaper is refreshed when auto refresh is on and either the shared command
 * reports an update or the Context time stamp moves. InvokeLinkAdd is the Excel entry for a single
 * numeric cell: it checks the selection, builds a base link from the context and then follows the
 * same Excel path.
 */
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Office;
using PostSharp.Patterns.Diagnostics;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.Commands.Office.WM;
using Word = Microsoft.Office.Interop.Word;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static class holding the JournalEntryDetailsCommandOffice command logic
    /// </summary>
    public static class JournalEntryDetailsCommandOffice
    {
        /// <summary>
        /// Takes the common ICommandContext so the Word and Excel overloads share these checks. The
        /// binder check comes first, so a binder workbook reports that error even if it is also in
        /// trash or conflict.
        /// </summary>
        private static void Validate(ICommandContext commandContext)
        {
            //if in binder show error
            if (commandContext.NotEngagementWorkpaper)
                throw new ErrorMessageException(MessageId.TrialBalanceCommandWorkbookMustBeEngagementWorkpaper);

            //if workpaper is in attic, it cannot be edited, show error
            if (commandContext.Workpaper.IsInTrashOrConflict)
                throw new ErrorMessageException(MessageId.CannotPerformThisActionInWorkpaperInAttic);
        }

        #region Word Specific Methods

        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextWord commandContext)
        {
            commandContext.WordApp.System.Cursor = Word.WdCursorType.wdCursorNormal;

            Validate(commandContext);

            var isWorkpaperUpdated = false;
            // A null base link means no link is supplied. The out flag is required by the
            // signature but is not read, because the Word path has no refresh step.
            Galdalin.TrialBalance.Commands.TB.JournalEntryDetailsCommand.Invoke(commandContext, null, out isWorkpaperUpdated);

            commandContext.WordApp.ActiveWindow.SetFocus();
        }

        #endregion

        #region Excel Specific Methods

        [Log(AttributeExclude = true)]
        public static void Invoke(ICommandContextExcel commandContext, string baseLink = null)
        {
            Validate(commandContext);

            using (var context = Context.Instance)
            {
                var currentTimeStamp = context.TimeStamp;
                var isWorkpaperUpdated = false;

                Galdalin.TrialBalance.Commands.TB.JournalEntryDetailsCommand.Invoke(
                    commandContext,
                    baseLink,
                    out isWorkpaperUpdated);

                // Example: an unchanged flag with a changed time stamp and auto refresh on
                // triggers a refresh, while an unchanged flag and time stamp skip it whatever the
                // setting.
                if ((isWorkpaperUpdated || (currentTimeStamp != context.TimeStamp)) && TBSettings.GetAutoRefresh())
                {
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                }
            }
        }

        private static void ValidateLinkAdd(ICommandContextExcel commandContext)
        {
            // A multi-cell selection is rejected before Selection is cast to a Range for the
            // numeric test.
            if (commandContext.ExcelApp.Selection.Count > 1)
                throw new ErrorMessageException(MessageId.ErrorAddingJournalDescriptionMultipleCellsNotSupported);

            if (!((Excel.Range)(commandContext.ExcelApp.Selection)).IsNumeric())
                throw new ErrorMessageException(MessageId.ErrorAddingJournalDescriptionNotNumericCell);
        }

        public static void InvokeLinkAdd(ICommandContextExcel commandContext)
        {
            ValidateLinkAdd(commandContext);

            // Build the base link using the utility function
            string baseLink = JournalEntryLinks.BuildBaseLink(commandContext);

            // Validation has already run in ValidateLinkAdd, and Invoke runs the engagement and
            // trash checks again before using the built link.
            Invoke(commandContext, baseLink);
        }

        #endregion

    }
}
