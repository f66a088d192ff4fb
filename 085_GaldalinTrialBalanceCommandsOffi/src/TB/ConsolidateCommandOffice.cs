using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.AspectsLogging;
using PostSharp.Patterns.Diagnostics;
using WdCursorType = Microsoft.Office.Interop.Word.WdCursorType;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Consolidation entry points. In Excel the whole command runs with Excel events off, and the
    /// workbook is refreshed only after a consolidation actually ran.
    /// </summary>
    public static class ConsolidateCommandOffice
    {
        //=========================================================================================
        /// <summary>
        ///     Consolidate for Word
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

                // Must be Engagement-Enabled load file ========================
                //
                if (commandContext.AvailableOnlyInEngagement)
                {
                    // The offline check follows the cursor reset, so a refusal still leaves a
                    // normal cursor.
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Must not be in Trash or Conflict ========================
                //
                if (commandContext.Workpaper.IsInTrashOrConflict)
                {
                    // A trashed or conflicting workpaper is rejected with a critical-style message
                    // before the license check.
                    throw new ErrorMessageException(MessageId.TBWrkPprTrashConflictMsg, MsgBoxStyle.Critical);
                }

                // Must have Trial Balnce license ==============================================
                //
                if (!LicenseEntityQueries.HasTBLicense())
                {
                    // The license is checked after the workpaper state, so a trashed workpaper
                    // reports that error even when no license is present.
                    throw new ErrorMessageException(MessageId.TBFunctionRequireTBFLicense);
                }

                // Launch the consolidation interface ========================
                //
                ConsolidateCommand.Invoke(commandContext);

                // Word should be focused ========================
                //
                commandContext.WordApp.ActiveWindow.SetFocus();
            }
            catch (ErrorMessageException ex)
            {
                // Exception already logged downstream
                throw;
            }
            catch (Exception ex)
            {
                // A bare throw keeps the original exception and its trace.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     Excel ConsolidateCommmand dispatcher.
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextExcel commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Must have open workbook =============================================
                //
                if (commandContext.Workbook == null)
                {
                    // A null Workbook fails before the offline check and before events are turned
                    // off.
                    throw new ErrorMessageException(MessageId.NoOpenWorkbook);
                }

                // Must be Engagement-Enabled load file ========================
                //
                if (commandContext.AvailableOnlyInEngagement)
                {
                    // The offline check comes before the events scope is entered, so a refusal
                    // leaves Excel events untouched.
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Make sure Excel events are disabled during COA update
                // During an interactive Consolidation COA may be updated multiple times.
                // Each pass is wrapped in an event off block.
                //
                using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
                {
                    // Launch the Consolidate command ========================
                    //
                    if (ConsolidateCommand.Invoke(commandContext)) // returns true if consolidate was just run
                    {
                        // Yield to COA changes before refresh  ===================
                        //
                        if (TBSettings.GetAutoRefresh())
                        {
                            // The refresh runs while events are still off, inside the using block.
                            // It happens only when Invoke returned true and auto refresh is on; a
                            // cancelled consolidation changes nothing on the sheet.
                            WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Disposing the events scope before this rethrow restores the earlier Excel event
                // state even when consolidation fails.
                throw;
            }
        }
    }
}
