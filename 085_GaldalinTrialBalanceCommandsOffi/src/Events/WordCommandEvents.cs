/*
 * Handles Word print preview and toolbar print for trial balance workpapers. Preview first checks
 * that a workpaper is bound and the Fensatia check passes. It then reads the auto-refresh-on-print
 * setting and, when that is on, either refreshes the workpaper or tells the user it cannot.
 * Toolbar print cancels Word's built-in action and passes the context to
 * WordApplicationEvents.BeforePrint.
 */
using System;
using Microsoft.Office.Interop.Word;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.Events
{
    /// <summary>
    /// Contains events that deal with Word toolbar command.
    /// </summary>
    public static class WordCommandEvents
    {
        /// <summary>
        /// Handles the print preview event.
        /// </summary>
        public static void OnPrintPreview(ICommandContextWord commandContext)
        {
            using (new FunctionTimer())
            {
                // With no workpaper guid, or when the Fensatia check fails, the method returns
                // without a refresh or a message.
                if (string.IsNullOrEmpty((string)commandContext.WorkpaperGuid) ||
                    !GlobalFunctions.IsFensatiaRunning())
                {
                    return;
                }

                // Only form-fields-only and comments-only protection count as restricted; other
                // protection types still allow a refresh.
                bool restricted = commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyFormFields
                                || commandContext.Document.ProtectionType == WdProtectionType.wdAllowOnlyComments;

                bool refreshData;
                try
                {
                    refreshData = TBSettings.GetAutoRefreshOnPrint();
                }
                catch (Exception ex)
                {
                    // A failure to read the setting is traced and treated as auto-refresh off, so
                    // the preview goes ahead without a refresh.
                    GaldalinTrace.WriteException(ex);
                    refreshData = false;
                }

                if (refreshData)
                {
                    // A restricted or frozen workpaper is not refreshed; an information message is
                    // shown instead.
                    if (restricted || commandContext.Workpaper.IsFrozen)
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.WordPrintPreviewFrozenInfo, MsgBoxStyle.Information);
                    }
                    else
                    {
                        WorkpaperRefreshCommandWord.InvokeWithStateMgr(commandContext);
                    }
                }
            }
        }

        /// <summary>
        /// Event OnClick for Printing from the Word Trial Balance Toolbar
        /// </summary>
        public static void OnPrintFromToolbar(ICommandContextWord commandContext, out bool cancelDefault)
        {
            using (new FunctionTimer())
            {
                // The flag is set before BeforePrint runs, so Word's default print is cancelled
                // even if BeforePrint throws.
                cancelDefault = true;
                WordApplicationEvents.BeforePrint(commandContext);
            }
        }
    }
}
