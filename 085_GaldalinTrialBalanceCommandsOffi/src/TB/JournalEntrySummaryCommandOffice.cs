/*
 * Launches the journal entry summary tool from Word or Excel, and re-launches it in Excel seeded
 * with a base link built from the selected cell. Both Invoke overloads first run the shared
 * Validate prologue, then call JournalEntrySummaryCommand.Invoke with 0 and a link argument: null
 * for Word, caller-supplied for Excel. InvokeLinkEdit adds a selection check, builds the link and
 * re-enters the Excel Invoke, so on that path Validate runs after ValidateLinkEdit. Only the Excel
 * overload reads the command's refresh flag.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.AspectsLogging;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Linq;
using ICommandContext = Galdalin.TrialBalance.BL.ICommandContext;
using WdCursorType = Microsoft.Office.Interop.Word.WdCursorType;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Holds only static methods and no fields; the two private validators are called from the
    /// public entry points.
    /// </summary>
    public static class JournalEntrySummaryCommandOffice
    {
        //=========================================================================================
        /// <summary>
        ///     JE Tool validation
        /// </summary>
        //=========================================================================================

        private static void Validate(ICommandContext commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Must be Engagement-Enabled load file ========================
                //
                if (commandContext.AvailableOnlyInEngagement)
                {
                    // Validate takes the base ICommandContext, so this one check serves both the
                    // Word and the Excel contexts.
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Must not be in Trash or Conflict ========================
                //
                if (commandContext.Workpaper.IsInTrashOrConflict)
                {
                    // Thrown through the constructor that takes only the message id, with no
                    // MsgBoxStyle argument.
                    throw new ErrorMessageException(MessageId.TBWrkPprTrashConflictMsg);
                }
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, so the exception reaches the public Invoke, which rethrows
                // it in turn.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     JETool for Word
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextWord commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Set new cursor type for Word ==============================================
                // 
                commandContext.WordApp.System.Cursor = WdCursorType.wdCursorNormal;

                // Standard validate prologue
                //
                Validate(commandContext);

                // Launch the JE summary tool  =========================
                //
                bool refreshRequired;
                // Word passes null for the link, so the tool starts without one here.
                // refreshRequired has to be received as an out argument but is not read on this
                // path.
                JournalEntrySummaryCommand.Invoke(commandContext, 0, null, out refreshRequired);

                // Word should be focused ========================
                //
                commandContext.WordApp.ActiveWindow.SetFocus();
            }
            catch (Exception ex)
            {
                // Any failure in Validate or in the command propagates, and the SetFocus above is
                // then skipped.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     JETool for Excel
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextExcel commandContext, string baseLink = null)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Standard validate prologue
                //
                Validate(commandContext);

                // Launch the JE summary tool  =========================
                //
                bool refreshRequired;
                // baseLink defaults to null, so a plain Excel call starts the tool the same way
                // Word does; InvokeLinkEdit is the caller that supplies a built link.
                JournalEntrySummaryCommand.Invoke(commandContext, 0, baseLink, out refreshRequired);

                // Refresh if new account added =========================================
                //
                if (refreshRequired && TBSettings.GetAutoRefresh())
                {
                    // Refresh but don't call ActivateUpdates, so we don't need Excel events in the Workpaper.Open sequence.
                    // Excel 2013 Beta refreshing on a chart sheet causes excel to instantiate running word 
                    // object while in the middle of modifying a workpaper.
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                }
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack trace, including failures from the refresh.
                throw;
            }
        }

        /// <summary>
        /// Checks that the Excel selection is one numeric cell before a journal entry link is built
        /// from it. Failing either test throws ErrorMessageException with its own MessageId.
        /// </summary>
        private static void ValidateLinkEdit(ICommandContextExcel commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // The range contains more than one cell ========================
                //
                if (commandContext.ExcelApp.Selection.Count > 1)
                {
                    // Example: selecting A1:B2 gives Count 4 and throws here; a single cell gives
                    // Count 1 and continues.
                    throw new ErrorMessageException(MessageId.TBJELinkRequiresSingleCell);
                }

                // The cursor hovers over a numeric cell value ========================
                //
                Range range = (Range)commandContext.ExcelApp.Selection;
                // The explicit cast requires the selection to be a Range. A selection of another
                // kind throws at the cast and never reaches this test.
                if (!range.IsNumeric())
                {
                    // Example: a single cell holding text passes the count test but fails
                    // IsNumeric and ends up here.
                    throw new ErrorMessageException(MessageId.TBJELinkNoNumericCell);
                }
            }
            catch (Exception ex)
            {
                // Both the ErrorMessageException throws above and a cast failure leave through
                // this rethrow.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     EditJELink for Excel
        /// </summary>
        //=========================================================================================

        public static void InvokeLinkEdit(ICommandContextExcel commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {

                // Runs before BuildBaseLink, so the link is built only from a single numeric cell.
                ValidateLinkEdit(commandContext);

                // Get base link from range =============================================
                //
                var baseLink = JournalEntryLinks.BuildBaseLink(commandContext);

                // Re-launch JETool with base link ===============================
                //
                Invoke(commandContext, baseLink);
            }
            catch (Exception ex)
            {
                // Rethrows failures from validation, link building and the re-launched tool alike.
                throw;
            }
        }
    }
}
