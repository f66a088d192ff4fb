/*
 * Runs the QuickLink activate-updates command from Word or Excel after a shared Validate check.
 * Validate rejects a null context, a context flagged AvailableOnlyInEngagement and a workpaper in
 * trash or conflict, in that order. The Excel overload then also requires IsWorkpaper. The Word
 * overload returns true once the command completes, and any failure reaches the caller as an
 * exception.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.ObjectModel.MetaData;
using Galdalin.TrialBalance.UI.Annotations;
using Galdalin.TrialBalance.UI.AspectsLogging;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Windows;
using ICommandContext = Galdalin.TrialBalance.BL.ICommandContext;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    /// <summary>
    /// Static class with no fields; both public overloads share the private Validate method.
    /// </summary>
    public static class QuickLinkActivateUpdatesCommandOffice
    {
        //=========================================================================================
        /// <summary>
        ///     QuickLink refresh for Word
        /// </summary>
        //=========================================================================================

        public static bool Invoke(ICommandContextWord commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Mandatory for all commands =================================================
                //                      
                Validate(commandContext);

                // Re-use existing command logic =============================================
                // 
                QuickLinkActivateUpdatesCommand.Invoke(commandContext);

                // This is the method's only return statement, so normal completion always yields
                // true. A failure never produces false; it propagates as an exception.
                return true;
            }
            catch (Exception ex)
            {
                // Rethrows unchanged, including the ArgumentNullException from Validate.
                throw;
            }
        }

        //=========================================================================================
        /// <summary>
        ///     QuickLink refresh for Excel
        /// </summary>
        //=========================================================================================

        public static void Invoke(ICommandContextExcel commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // Mandatory for all commands =================================================
                //                      
                Validate(commandContext);

                // Must be Drillbook ==========================================================
                //                      
                if (!commandContext.IsWorkpaper)
                {
                    // Checked after Validate, so a null context fails with ArgumentNullException
                    // before IsWorkpaper is read.
                    throw new ErrorMessageException(MessageId.NotDrillAbilityWorkBook);
                }

                // Re-use existing command logic =============================================
                // 
                QuickLinkActivateUpdatesCommand.Invoke(commandContext);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Takes the base ICommandContext so both overloads can share it. The order of checks
        /// matters because the later ones read properties of the context and of its Workpaper.
        /// </summary>
        private static void Validate([NotNull] ICommandContext commandContext)
        {
            // -------------------------------------------------------------------------------------
            // Exception Section
            // -------------------------------------------------------------------------------------
            try
            {
                // The is null pattern compares the reference directly and ignores any overloaded
                // == operator. It runs first so that the property reads below never dereference a
                // null context.
                if (commandContext is null) throw new ArgumentNullException("commandContext");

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
                    // Passes MsgBoxStyle.Critical along with the message id.
                    throw new ErrorMessageException(MessageId.TBWrkPprTrashConflictMsg, MsgBoxStyle.Critical);
                }
            }
            catch (Exception ex)
            {
                // Rethrows each of the three exceptions above unchanged to the calling Invoke.
                throw;
            }
        }
    }
}
