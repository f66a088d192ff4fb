/*
 * Refreshes TB data in a Word workpaper, either on demand or automatically when the workpaper
 * manager opens or prints it. The on-demand path runs Invoke under TBStateMgr as the
 * edit-workpaper process, validates the workpaper, then refreshes data and rebuilds toolbars
 * inside a protection scope. InvokeFromWm first sets up shading and toolbars when not printing and
 * validates. It refreshes only if the matching auto-refresh setting, on-print or general, is on,
 * and at print time it may ask before refreshing. When displayMessage is false, failures there are
 * swallowed and reported as success.
 */
using System;

using Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;

using VbMsgBoxResult = Microsoft.VisualBasic.MsgBoxResult;
using VbMsgBoxStyle = Microsoft.VisualBasic.MsgBoxStyle;

namespace Galdalin.TrialBalance.Commands.Office.WM;

public static class WorkpaperRefreshCommandWord
{
    public static void InvokeWithStateMgr(ICommandContextWord commandContext)
    {
        // Invoke is private, so this state-managed wrapper is the only outside entry point for an
        // on-demand refresh.
        TBStateMgr.Run(commandContext, TBProcess.ProcessEditWorkpaper, () => Invoke(commandContext));
    }

    private static void Validate(ICommandContextWord commandContext)
    {
        if (!commandContext.IsWorkpaper)
        {
            throw new ErrorMessageException(MessageId.CannotRefreshThisWorkpaper);
        }

        if (commandContext.Workpaper.IsInTrashOrConflict)
        {
            throw new ErrorMessageException(MessageId.NoRefreshInRecoveryBinOrRestoreConflict);
        }

        if (commandContext.Workpaper.IsFrozen)
        {
            throw new ErrorMessageException(MessageId.NoRefreshInFrozenMode);
        }
    }

    private static void Invoke(ICommandContextWord commandContext)
    {
        // This initial value is overwritten by the out argument of the scope below.
        ProtectionStatus protectionStatus = new ProtectionStatus();
        Validate(commandContext);
        // Validation runs before the protection scope opens, so a rejected workpaper never enters
        // the scope.
        using (new ScopeWordProtection(commandContext.Document, out protectionStatus))
        {
            WordRefresh.Refresh(commandContext);
            // Menus and toolbars are rebuilt after the refresh, while still inside the scope.
            WordCommandBarHelper.CreateMenusAndToolbars(commandContext);
        }
    }

    /// <summary>
    /// Unlike Validate, the checks that throw here use DisableDisplayMessage, so an automatic
    /// refresh fails without a message. The last check only shows a message box and does not stop
    /// the caller.
    /// </summary>
    private static void ValidateFromWm(ICommandContextWord commandContext, bool fromPrint)
    {
        if (!commandContext.IsWorkpaper)
        {
            throw new ErrorMessageException(MessageId.CannotRefreshThisWorkpaper);
        }

        // On print, only the read-only reading-layout case is rejected, and only when auto-refresh
        // on print is on. The frozen and editing checks below are skipped.
        if (fromPrint)
        {
            if (TBSettings.GetAutoRefreshOnPrint() == true && commandContext.Document.ReadOnly == true
               && commandContext.Document.ActiveWindow.View.ReadingLayout == true)
            {
                throw new ErrorMessageException(MessageId.ScheduleCannotOpenInEditMode,
                   ErrorMessageExceptionStrategy.DisableDisplayMessage);
            }

            return;
        }

        // With general auto-refresh off, neither of these checks can throw.
        if (TBSettings.GetAutoRefresh() == true)
        {
            if (commandContext.Workpaper.IsFrozen == true)
            {
                throw new ErrorMessageException(MessageId.WorkpaperStatusFrozenUnableEditWorkpaper,
                   ErrorMessageExceptionStrategy.DisableDisplayMessage);
            }

            if (commandContext.Document.ReadOnly == true
               && commandContext.Document.ActiveWindow.View.ReadingLayout == true)
            {
                throw new ErrorMessageException(MessageId.ScheduleCannotOpenInEditMode,
                   ErrorMessageExceptionStrategy.DisableDisplayMessage);
            }
        }

        /// 3809 - WORKPAPERS CANNOT BE ENABLED FOR EDITING
        /// 
        /// Workpapers cannot be enabled for editing because of the following:
        /// 
        /// 1) Workpaper is on the Delamination queue;
        /// 2) Workpaper is locked by another user
        /// 3) This binder trial balance data has been finalized 
        /// 4) Workpaper is located in the Trash or Conflicts folder
        /// 5) Another user has this Engagement open for edit
        /// 6) File on workpaper vault cannot be found
        /// 7) Binder workpaper conversion must be completed
        if (commandContext.Workpaper.IsLocked ||
           commandContext.Workpaper.IsReadOnly ||
           commandContext.Binder.IsFinalized ||
           commandContext.Workpaper.IsInTrashOrConflict ||
           ((TBLiveEditMgr.IsFileRoomShared() == true) && (commandContext.Document.ReadOnly == true)))
        {
            // This only displays a message. Execution returns normally, so InvokeFromWm goes on to
            // its setting check and may still refresh.
            ErrorHandler.DisplayMessageBox(MessageId.CannotEnabledForEditingDueTo);
        }
    }

    public static bool InvokeFromWm(ICommandContextWord commandContext, bool fromPrint, bool displayMessage)
    {
        bool result;
        try
        {
            ProtectionStatus protectionStatus = new ProtectionStatus();
            // Shading, menus, the tickmark toolbar and the freeze buttons are set up only when the
            // document is opened, not printed. This happens before validation, so they appear even
            // if validation throws.
            if (fromPrint == false)
            {
                WordFieldShading.TurnOnOnce(commandContext);
                WordCommandBarHelper.CreateMenusAndToolbars(commandContext);
                WordTickmarkToolbar.RestoreTickmarkToolbarState(commandContext.WordApp);
                CommandBarHelper.RefreshFreezeUnfreezeButtons(commandContext.WordApp, commandContext.Workpaper.IsFrozen);
            }

            ValidateFromWm(commandContext, fromPrint);

            // Example: with fromPrint true and auto-refresh on print off, the method returns true
            // without refreshing. With fromPrint false, the general auto-refresh setting decides
            // instead.
            if ((fromPrint == true && TBSettings.GetAutoRefreshOnPrint() == false)
               || (fromPrint == false && TBSettings.GetAutoRefresh() == false))
            {
                return true;
            }

            using (new ScopeWordProtection(commandContext.Document, out protectionStatus))
            {
                if (commandContext.WordApp.Visible)
                {
                    // Errors from activation are ignored, so a failed Activate does not abort the
                    // refresh.
                    ExceptionDiscard.Ignore(() => commandContext.WordApp.Activate());
                }
                // Because && binds tighter than ||, the prompt appears at print time with messages
                // enabled in two cases. One is a document that is neither comment-only nor
                // form-field protected and not frozen. The other is a document the user had
                // protected.
                if (fromPrint == true && displayMessage == true &&
                   ((commandContext.Document.ProtectionType != WdProtectionType.wdAllowOnlyComments)
                       && (commandContext.Document.ProtectionType != WdProtectionType.wdAllowOnlyFormFields)
                       && !commandContext.Workpaper.IsFrozen
                       || protectionStatus == ProtectionStatus.ProtectedByUser))
                {
                    if (ErrorHandler.DisplayMessageBox(MessageId.DocumentIsProtectedRefreshDataQuestion,
                       VbMsgBoxStyle.YesNo) == (int)VbMsgBoxResult.No)
                    {
                        // Declining returns false, the only false result in this method, and no
                        // refresh happens.
                        return false;
                    }
                }

                WordRefresh.Refresh(commandContext, true);
            }

            result = true;
        }
        catch (Exception)
        {
            // On failure outside print, Word is brought to the front. With displayMessage false
            // the exception is swallowed and true is returned; otherwise it is rethrown to the
            // caller.
            if (fromPrint == false)
            {
                WordGlobalFunctions.BringToTop(commandContext.WordApp);
            }

            if (displayMessage == false)
            {
                return true;
            }

            throw;
        }

        return result;
    }
}
