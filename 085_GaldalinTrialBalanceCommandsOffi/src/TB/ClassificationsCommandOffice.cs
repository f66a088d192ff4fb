/*
 * Word and Excel entry points for the classifications command, which both hosts share and which
 * signals through a ref flag whether a refresh is needed. The Word path checks engagement mode,
 * trash/conflict state and the license before launching, then refocuses Word. The Excel path
 * launches the command straight away and afterwards decides whether to refresh the workpaper.
 * Failures reach the caller as rethrown exceptions.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.AspectsLogging;
using PostSharp.Patterns.Diagnostics;
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.LegacyReports.Thisworkbook;
using WdCursorType = Microsoft.Office.Interop.Word.WdCursorType;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static with no fields; each Invoke creates its own refresh flag, so nothing carries over
    /// between calls.
    /// </summary>
    public static class ClassificationsCommandOffice
    {
        //=========================================================================================
        /// <summary>
        ///     Word ClassificationsCommand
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
                    // The guards throw in the order engagement, trash/conflict, license, so the
                    // first failing one decides which MessageId the exception carries.
                    throw new ErrorMessageException(MessageId.TBOfflineMode);
                }

                // Must not be in Trash or Conflict ========================
                //
                if (commandContext.Workpaper.IsInTrashOrConflict)
                {
                    throw new ErrorMessageException(MessageId.TBWrkPprTrashConflictMsg, MsgBoxStyle.Critical);
                }

                // Must have Trial Balnce license ==============================================
                //
                if (!LicenseEntityQueries.HasTBLicense())
                {
                    throw new ErrorMessageException(MessageId.TBFunctionRequireTBFLicense);
                }

                // Launch classification manager ========================
                //
                var refreshRequired = false;
                // refreshRequired starts false because a ref argument must be definitely assigned.
                // The Word path never reads it after the call, so a refresh requested by the
                // command has no effect here.
                ClassificationsCommand.Invoke(commandContext, ref refreshRequired);

                // Word should be focused ========================
                //
                commandContext.WordApp.ActiveWindow.SetFocus();
            }
            catch (Exception ex)
            {
                // Exception already logged downstream
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     Excel ClassificationsCommand
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextExcel commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Launch classification manager ========================
                //
                var refreshRequired = false;
                // This overload tests nothing before the call; the command is launched
                // immediately.
                ClassificationsCommand.Invoke(commandContext, ref refreshRequired);
                // Refresh is ClassChange =========================================
                //
                if (refreshRequired)
                {
                    // Trial balance workpapers are left unrefreshed even when the command asked
                    // for a refresh.
                    if (!commandContext.Workpaper.IsTrialBalance)
                    {
                        // All three conditions must hold for a refresh. Example: refreshRequired
                        // true, IsTrialBalance false and auto-refresh on gives a refresh; flipping
                        // any one of them skips it.
                        if (TBSettings.GetAutoRefresh())
                        {
                            // Launch refresh ========================================
                            //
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
