/*
 * Host entry points for the funds setup command. In Word, the command runs only after the
 * engagement, trash/conflict and license checks, and Word regains focus afterwards. In Excel, only
 * the engagement check runs, and the command then executes inside a ScopeExcelEnableEvents scope
 * created with false. When the command returns a valid workpaper Guid, Excel is brought to the top
 * and, if auto-refresh is on, the workpaper is refreshed within the same scope.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Office.Word;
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
    /// No fields; all state comes from the context passed to each call.
    /// </summary>
    public static class FundsSetupCommandOffice
    {
        //=========================================================================================
        /// <summary>
        ///     FundsUi for Word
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
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Must not be in Trash or Conflict ========================
                //
                if (commandContext.Workpaper.IsInTrashOrConflict)
                {
                    // Passes MsgBoxStyle.Critical, making it the only guard here with an explicit
                    // style.
                    throw new ErrorMessageException(MessageId.TBWrkPprTrashConflictMsg, MsgBoxStyle.Critical);
                }

                // Must have Trial Balance license ==============================================
                //
                if (!LicenseEntityQueries.HasTBLicense())
                {
                    // Last guard before FundsSetupCommand.Invoke. The Word overload ignores
                    // whatever that call returns.
                    throw new ErrorMessageException(MessageId.TBFunctionRequireTBFLicense);
                }

                // Change the Funds =================================
                //
                FundsSetupCommand.Invoke(commandContext);

                // Word should be focused ========================
                //
                commandContext.WordApp.ActiveWindow.SetFocus();
            }
            catch (ErrorMessageException ex)
            {
                // Exception already logged in downstream command
                throw;
            }
            catch (Exception ex)
            {
                // Rethrows with the original stack trace. SetFocus is skipped whenever a guard or
                // the command throws.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     Excel ChangeFundsCommmand dispatcher.
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextExcel commandContext)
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
                    // This is the only precondition on the Excel path; the trash/conflict and
                    // license checks of the Word overload are not made here.
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Change the Funds =================================
                // 
                using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
                {
                    // Launch the Funds command
                    //
                    var workpaperGuid = FundsSetupCommand.Invoke(commandContext);

                    // IsValid on the returned Guid gates all follow-up work. An invalid result
                    // leaves Excel where it was and the workpaper unrefreshed, and the method
                    // returns normally.
                    if (workpaperGuid.IsValid)
                    {
                        // Bring Excel to top
                        //
                        ExcelGlobalFunctions.BringToTop(commandContext.ExcelApp);

                        // Refresh if Funds change is valid =========================================
                        //
                        if (TBSettings.GetAutoRefresh())
                        {
                            // Runs while the ScopeExcelEnableEvents object is still alive, because
                            // the using block ends only after the refresh. The scope is disposed
                            // on leaving the block, whether normally or through an exception.
                            WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exception already logged downstream
                throw;
            }
        }
    }
}
