/*
 * Entry points that run the chart-of-accounts command from Word or from Excel, with preconditions
 * before the call and host-specific follow-up after it. Each overload runs its checks in a fixed
 * order and throws ErrorMessageException at the first one that fails, so
 * ChartOfAccountsCommand.Invoke is reached only once every check has passed. The shared command
 * reports through an out flag whether the chart changed. Only the Excel path reads that flag, to
 * decide on a workpaper refresh, while the Word path returns focus to the active Word window. No
 * state is kept between calls.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.ExtensionFunctions;
using Galdalin.CommonLibrary.Office.Word;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Office.TB;
using Galdalin.TrialBalance.BL.Office.WorkpaperManager;
using Galdalin.TrialBalance.Commands.Office.TB.COA;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Communication;
using Galdalin.TrialBalance.DataAccess;
using Galdalin.TrialBalance.ImportEngine;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.LegacyReports.Thisworkbook;
using Galdalin.TrialBalance.ObjectModel.MetaData;
using Galdalin.TrialBalance.ObjectModel.Worksheets;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.AspectsLogging;
using Galdalin.TrialBalance.UI.COA;
using Galdalin.TrialBalance.UI.COA.COAPlusImport.WordAdapter;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Runtime.CompilerServices;
using WdCursorType = Microsoft.Office.Interop.Word.WdCursorType;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Stateless holder of the two Invoke overloads; the compile-time type of the context,
    /// ICommandContextWord or ICommandContextExcel, picks the host path.
    /// </summary>
    public static class ChartOfAccountsCommandOffice
    {
        //=========================================================================================
        /// <summary>
        ///     COA for Word
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextWord commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Local Declarations -- Non-Reflector Variables Section
            // -------------------------------------------------------------------------------------

            // Transient Output Parameters -----------------------------
            //
            bool hasCOAChanged; // to notify chart of accounts changes on the trail balance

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
                    // Thrown before the license query and before the shared command runs, so a
                    // context flagged AvailableOnlyInEngagement never reaches
                    // ChartOfAccountsCommand.Invoke.
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Must not be in Trash or Conflict ========================
                //
                if (commandContext.Workpaper.IsInTrashOrConflict)
                {
                    // This is the only check in the class that passes MsgBoxStyle.Critical; the
                    // others use the constructor that takes only the message id.
                    throw new ErrorMessageException(MessageId.TBWrkPprTrashConflictMsg, MsgBoxStyle.Critical);
                }

                // Must have Trial Balnce license ==============================================
                //
                if (!LicenseEntityQueries.HasTBLicense())
                {
                    // Checked after both context checks, so the license query is skipped whenever
                    // an earlier condition has already thrown.
                    throw new ErrorMessageException(MessageId.TBFunctionRequireTBFLicense);
                }

                // Change the chart of accounts ========================
                //
                ChartOfAccountsCommand.Invoke(commandContext, out hasCOAChanged);

                // Word should be focused ========================
                //
                commandContext.WordApp.ActiveWindow.SetFocus();
            }
            catch (ErrorMessageException ex)
            {
                // The bare throw rethrows the same ErrorMessageException with its original stack
                // trace; neither this catch nor the one below adds handling of its own.
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception, including one from ChartOfAccountsCommand.Invoke,
                // propagates unchanged. When the command throws, the SetFocus call above is
                // skipped.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     Excel ChartOfAccountsCommand dispatcher.
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextExcel commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Local Declarations -- Non-Reflector Variables Section
            // -------------------------------------------------------------------------------------

            // Transient Output Parameters -----------------------------
            //
            bool hasCOAChanged; // to notify chart of accounts changes on the trail balance

            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Must have open workbook =============================================
                //
                if (commandContext.Workbook == null)
                {
                    // Tested before any other property of the context is read. This overload makes
                    // no trash/conflict or license check before the command runs.
                    throw new ErrorMessageException(MessageId.NoOpenWorkbook);
                }

                // Must be Engagement-Enabled load file ========================
                //
                if (commandContext.AvailableOnlyInEngagement)
                {
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Change the chart of accounts ========================
                //
                ChartOfAccountsCommand.Invoke(commandContext, out hasCOAChanged);

                // Refresh is hasCOAChanged =========================================
                //
                if (hasCOAChanged && TBSettings.GetAutoRefresh())
                {
                    // Reached only when the command reported a change and auto-refresh is on. The
                    // && short-circuits, so GetAutoRefresh is not queried when nothing changed.
                    // Example: hasCOAChanged false skips the refresh whatever the setting; true
                    // with auto-refresh off also skips it.
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false, false);
                }
            }
            catch (Exception ex)
            {
                // Rethrows unchanged. A failure in the refresh surfaces after the
                // chart-of-accounts command has already completed.
                throw;
            }
        }
    }
}
