/*
 * Toggles the tickmark toolbar, with one Invoke overload for a Word context and one for an Excel
 * context. Each overload first checks the context and the configured tickmark path, and stops
 * early by raising ErrorMessageException with a message id. It then turns off screen updating
 * around the toolbar change and turns it back on in a finally block. The Word path runs inside a
 * ScopeWordProtection scope and lets WordTickmarkToolbar flip the state. The Excel path works out
 * the new state itself and brings the related menu item and command bar buttons into line with it.
 */
using System;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using Application=Microsoft.Office.Interop.Word.Application;
using CommandBarButton=Microsoft.Office.Core.CommandBarButton;
using ExcelMenu=Microsoft.Office.Interop.Excel.Menu;
using ExcelMenuItem=Microsoft.Office.Interop.Excel.MenuItem;
using MenuItem=Galdalin.TrialBalance.Infrastructure.Localizer.MenuItem;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    public static class TickmarkToolbarCommandOffice
    {
        public static void Invoke(ICommandContextWord commandContext)
        {
            // The out parameter of ScopeWordProtection fills this in, and it is read right after
            // the scope opens.
            var result = default(ProtectionStatus);

            try
            {
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.IDS_ONLY_USEBLE_IN_ENGAGEMENT_MESSAGE);

                // Workpapers in trash or conflict are rejected with a critical message before any
                // protection or screen changes are made.
                if (commandContext.Workpaper.IsInTrashOrConflict)
                    throw new ErrorMessageException(MessageId.IDS_AUTO_TICKMARKING_IS_NOT_SUPPORTED, MsgBoxStyle.Critical);

                // An empty tickmark path stops the command, so the toolbar is never toggled
                // without a configured path.
                if (TBSettings.GetTickmarkPath() == string.Empty)
                    throw new ErrorMessageException(MessageId.IDS_TICKMARK_PATH_ERROR, MsgBoxStyle.Critical);

                var word = commandContext.WordApp as Application;

                // The scope tries to lift document protection for the block, and disposing it ends
                // that scope even when an exception is thrown inside.
                using (new ScopeWordProtection(commandContext.Document, out result, false))
                {
                    // If protection could not be removed, the command stops here, before screen
                    // updating is turned off.
                    if (result == ProtectionStatus.CannotRemoveProtection)
                        throw new ErrorMessageException(MessageId.IDS_AUTO_TICKMARKING_NOT_AVAILABLE_IN_PROTECTED_WORKPAPER, MsgBoxStyle.Critical);

                    GlobalFunctions.CallDoEvents();

                    WordGlobalFunctions.SetScreenUpdating(false);

                    try
                    {
                        WordTickmarkToolbar.ToggleTickmarkToolbarState(word);


                        // After the toggle, the clipboard text is replaced with an empty string.
                        EnhancedClipboardHelper.SetText(string.Empty);
                    }
                    finally
                    {
                        // In a finally, so screen updating is turned back on in Word on every
                        // path.
                        WordGlobalFunctions.SetScreenUpdating(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every exception, including the ErrorMessageException checks above, passes
                // through MethodAspect tagged with the Word overload name before it leaves the
                // method.
                using (var tracer = new MethodAspect("WM.TickmarkToolbarCommandOffice.ICommandContextWord invoke", ex))
                {
                    tracer.RethrowException();
                }
                throw;
            }
        }

        public static void Invoke(ICommandContextExcel commandContext)
        {
            try
            {
                var excelApp = commandContext.ExcelApp;

                try
                {
                    // These checks run inside the try whose finally turns ScreenUpdating on, so a
                    // failed check also leaves updating on.
                    if (commandContext.Workbook == null)
                        throw new ErrorMessageException(MessageId.IDS_ENGAGEMENT_ISNOBUILT);

                    if (TBSettings.GetTickmarkPath() == string.Empty)
                        throw new ErrorMessageException(MessageId.IDS_TICKMARK_PATH_ERROR);

                    if (commandContext.AvailableOnlyInEngagement)
                        throw new ErrorMessageException(MessageId.IDS_ONLY_USEBLE_IN_ENGAGEMENT_MESSAGE);


                    CommandBarButton cmdBarButton = null;

                    excelApp.ScreenUpdating = false;

                    // Trial balance workpapers can't use auto tickmarking: the menu item is
                    // unchecked and the button is released before the error is raised.
                    if (commandContext.Workpaper.IsTrialBalance)
                    {
                        ((ExcelMenuItem)((ExcelMenu)excelApp.MenuBars[XlMenuBarType.xlWorksheetMenuBar].
                            Menus[MenuItem.Engagement].MenuItems[MenuItem.Tickmark]).
                            MenuItems[MenuItem.TickmarkToolbar]).Checked = false;

                        // The button is taken by fixed position 16 in the engagement tools bar,
                        // not by the AutoTickMarkMenuItem index used further down.
                        cmdBarButton = (CommandBarButton)excelApp.CommandBars[MenuItem.EngagementToolsCommandBar].
                            Controls[16];

                        cmdBarButton.State = MsoButtonState.msoButtonUp;

                        throw new ErrorMessageException(MessageId.IDS_CANTAUTOTICKMARK);
                    }
                    else
                    {
                        var xlApp = excelApp.ActiveWorkbook;

                        // The full name of the active workbook is looked up, and a match raises
                        // the workpaper-in-trash message.
                        if (WorkpaperEntityQueries.IsShadowWorkpaper(ExcelWorkbook.GetFullName(xlApp)))
                            throw new ErrorMessageException(MessageId.IDS_THISISAWORKPAPERINTRASH);

                        if (!excelApp.CommandBars.IsCommandBarExist(MenuItem.TickmarkToolbarName))
                        {
                            //if the toolbar does not exist - set tickmark value to true - it will be displayed after command execution
                            ExcelTickmarkToolbar.SetTickmarkOn(true);
                        }
                        else
                        {
                            // The new state is the opposite of the current visibility. For
                            // example, a visible toolbar gives false, so it is switched off.
                            var isVisible = !excelApp.CommandBars[MenuItem.TickmarkToolbarName].Visible;

                            ExcelTickmarkToolbar.SetTickmarkOn(isVisible);
                        }

                        // The toolbar is set from the stored flag, so SetTickmarkOn must run first
                        // on both branches.
                        ExcelTickmarkToolbar.SetTickmarkToolbar(commandContext, ExcelTickmarkToolbar.IsTickmarkOn());

                        // If the auto tickmark button is still pressed, it and the matching
                        // buttons on both cell command bars are released, and the menu item is
                        // unchecked, so they are shown as off together.
                        if (((CommandBarButton)excelApp.CommandBars[MenuItem.EngagementToolsCommandBar].Controls[TBOperation.AutoTickMarkMenuItem]).State == MsoButtonState.msoButtonDown)
                        {
                            excelApp.CommandBars[MenuItem.EngagementToolsCommandBar].Controls[TBOperation.AutoTickMarkMenuItem].Enabled = true;

                            ((CommandBarButton)excelApp.CommandBars[MenuItem.EngagementToolsCommandBar].Controls[TBOperation.AutoTickMarkMenuItem]).State = MsoButtonState.msoButtonUp;
                            ((CommandBarButton)ExcelCommandBarHelper.GetCellCommandBar(commandContext.ExcelApp).Controls[MenuItem.TickmarkToolbar]).State = MsoButtonState.msoButtonUp;
                            ((CommandBarButton)ExcelCommandBarHelper.GetCellCommandBar2(commandContext.ExcelApp).Controls[MenuItem.TickmarkToolbar]).State = MsoButtonState.msoButtonUp;
                            ((ExcelMenuItem)((ExcelMenu)excelApp.MenuBars[XlMenuBarType.xlWorksheetMenuBar].Menus[MenuItem.Engagement].
                                    MenuItems[MenuItem.Tickmark]).MenuItems[MenuItem.TickmarkToolbar]).Checked = false;
                        }
                    }
                }
                finally
                {
                    // Turns screen updating back on whether the method returns normally or throws,
                    // including the deliberate trial balance error.
                    excelApp.ScreenUpdating = true;
                }
            }
            catch (Exception ex)
            {
                using (var tracer = new MethodAspect("WM.TickmarkToolbarCommandOffice.ICommandContextExcel invoke", ex))
                    tracer.RethrowException();

                throw;
            }
        }
    }
}
