using System;
using System.Linq;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.Reports;
using Galdalin.TrialBalance.Commands.Internal;
using Galdalin.TrialBalance.Commands.Office.Queries;
using Galdalin.TrialBalance.Commands.Office.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI;
using Galdalin.TrialBalance.UI.Forms;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;

namespace Galdalin.TrialBalance.Commands.Office
{
    public static class ExcelApplicationEvents
    {
        /// <summary>
        /// Set elsewhere to skip the style clean-up on save for every workbook until it is reset.
        /// </summary>
        public static bool IgnoreTooManyStylesOnSave;
        /// <summary>
        /// True while WorkbookBeforeClose runs, so the save triggered from the close path can tell
        /// the style clean-up it is part of closing.
        /// </summary>
        static bool _handlingEventWorkbookBeforeClose;

        public static void SheetChange(ICommandContextExcel commandContext, Range target)
        {
            try
            {
                if (!commandContext.IsWorkpaper)
                    return;

                // Edits on other workpapers are undone with an error unless an FENSATIA is running.
                if (commandContext.Workpaper.IsTrialBalance)
                    TrialBalanceEditMode.HandleEdit(commandContext, target);
                else
                    if (!GlobalFunctions.IsFensatiaRunning())
                        ExcelUndoHelper.ShowErrorAndUndoChange(commandContext.ExcelApp, MessageId.ChangingTlbCellAllowedOnlyInEditMode);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Runs on every exit path, including the early return for non-workpapers, so
                // events end up enabled even if an edit handler turned them off and then threw.
                commandContext.ExcelApp.Application.EnableEvents = true;
            }
        }

        public static void WorkbookBeforePrint(ICommandContextExcel commandContext)
        {
            try
            {
                if (!commandContext.IsWorkpaper)
                    return;

                // With auto-refresh on print, the workpaper is refreshed; otherwise only a
                // reminder is shown, and it is suppressed when printing was started from print
                // preview.
                if (TBSettings.GetAutoRefreshOnPrint())
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, true, true);
                else
                    if (!ExcelCommandBarHelper.BeforePrintFromPreview)
                        ErrorHandler.DisplayMessageBox(MessageId.RefreshBeforePrint);
            }
            catch
            {
                throw;
            }
            finally
            {
                // Print areas are set in the finally block so they are applied even when the
                // refresh throws or the workbook is not a workpaper.
                using (new ScopeExcelScreenUpdating(commandContext.ExcelApp, false))
                {
                    // In case of a page layout change we artificially tell a trial-balance that a refresh is needed.
                    // This means when opening a trial-balance, a print-area could be set even though it hasn't been refreshed yet.
                    // That's why we need to set the print area now.
                    Printing.SetPrintArea(commandContext);

                    ExcelTickmarkHelper.SetPrintArea4TickmarkSheet(commandContext.ExcelApp);
                }

                // Preview flag is consumed by one print, so a later print not started from preview
                // shows the reminder again.
                ExcelCommandBarHelper.BeforePrintFromPreview = false;
            }
        }

        public static void WorkbookOpen(ICommandContextExcel commandContext)
        {
            try
            {
                // A minimized Excel window is restored to maximized when a workbook opens.
                if (commandContext.Workbook.Parent != null)
                {
                    if (commandContext.Workbook.Application.WindowState == XlWindowState.xlMinimized)
                        commandContext.Workbook.Application.WindowState = XlWindowState.xlMaximized;
                }


                // A trial balance always opens with its edit-mode document property cleared, so
                // edit mode does not carry over from the last session.
                if (commandContext.Workpaper.IsTrialBalance)
                    InteropCDPHelper.SetCdp(commandContext.Workbook, "bTBEditMode", false);
            }
            catch
            {
                throw;
            }
        }

        public static void WorkbookActivate(ICommandContextExcel commandContext, _Workbook workbook)
        {
            try
            {
                ExcelWorkbookEvents.WorkbookActivate(commandContext);
            }
            catch
            {
                throw;
            }
        }

        #region savings
        public static void WorkbookBeforeSave(ICommandContextExcel commandContext, ref bool cancel)
        {
            try
            {
                if (!commandContext.IsWorkpaper)
                    return;

                if (commandContext.Workpaper.IsReadOnly)
                    return;

                // Skipped when another handler has already cancelled the save or when the clean-up
                // is globally disabled.
                if (!cancel && !IgnoreTooManyStylesOnSave)
                {
                    // We may not know yet if saving is canceled due to other reasons, like a required password.
                    // We do it here because it is easier to redo the saving.
                    ExcelTooManyStylesHelper.TooManyStylesStatus status = ExcelTooManyStylesHelper.CleanUpOpenExcelWorkbook(commandContext, _handlingEventWorkbookBeforeClose);

                    // Only the state where too many styles remain uncleaned cancels the save;
                    // every other status lets it proceed.
                    if (status == ExcelTooManyStylesHelper.TooManyStylesStatus.TooMuchStyles_NotCleaned)
                        cancel = true;
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        /// <summary>
        /// This method is also called within BL.Office.Excel.ExcelOpener.CloseWorkbookWithoutSave.
        /// Because events might get turned off, this method does the clean up also.
        /// </summary>
        public static void WorkbookBeforeClose(ICommandContextExcel commandContext)
        {
            try
            {
                // See BinderEventsExcel class where additional behavior is being done by WorkbookBeforeCloseInternal to the Excel files.
                // NOTE: For epaces we support other command-contexts (to find the current FENSATIA within 3000).

                ICommandContextExcel ctxtExcel = commandContext;
                // Set before any work so a save triggered while closing sees it; reset only after
                // the trial balance is saved below.
                _handlingEventWorkbookBeforeClose = true;

                // Open non-modal forms tied to this workbook are closed for workpapers and FENSATIA
                // XLAs alike, before the non-workpaper return.
                if (commandContext.IsWorkpaper || GlobalFunctions.IsFensatiaXLA(ctxtExcel.Workbook.Name))
                {
                    ExcelGlobalFunctions.CloseFormIfExist(ref ActiveNonmodalForms.HwndTBLinkInsert, ctxtExcel.Workbook);
                    ExcelGlobalFunctions.CloseFormIfExist(ref ActiveNonmodalForms.HwndInsertWPRef, ctxtExcel.Workbook);
                }

                // NOTE:
                // We may only do work on an open Excel file.
                // This event might be called to early:
                //// An instance of Microsoft Excel is not running. The RPC server is unavailable. (Exception from HRESULT: 0x80080005 (CO_E_SERVER_EXEC_FAILURE))

                if (!commandContext.IsWorkpaper) return;

                StateCacheFunctions.DiscardStateCache(ctxtExcel.Workbook);

                // Close TrialBalanceEditMode.
                // NOTE: The 'Evaluation parameters' can't be deleted like this since they are reference from an open form.
                // NOTE:
                // From within ee binder: code path: excel -> osfi -> tb import ribbon -> 'Close' -> binder -> oe -> excel event from ee xla.
                if (ctxtExcel.Workpaper.IsTrialBalance)
                    TrialBalanceEditModeCommandExcel.InvokeOff(ctxtExcel);

                if (ctxtExcel.Workpaper.IsTrialBalance)
                {
                    // Saving directly and then marking the workbook Saved keeps Excel from
                    // prompting to save again on close.
                    if (!ctxtExcel.Workbook.ReadOnly)
                    {
                        // During TBL.Open() and Reopen() the excel file was already saved!
                        ExcelWorkbook.SaveWorkbookWithoutExcelConvert(ctxtExcel.Workbook);
                        ctxtExcel.Workbook.Saved = true;
                    }
                }

                // 3000 uses excel like a GUI canvas. The TB is being persisted before excel close.
                // 3000 thinks that it can terminate after a Binder close.
                _handlingEventWorkbookBeforeClose = false;  // After persisting TB.
                // Global instances are released only when this is the last open workbook for the
                // binder; the count still includes the closing workbook, hence 1.
                if (ctxtExcel.ExcelApp.Visible)
                {
                    int countBinders = ctxtExcel.ExcelApp.Workbooks.Cast<Workbook>().Count(oWorkbook => ctxtExcel.BinderGuid == ExcelGlobalFunctions.GetBinderGuid(oWorkbook));
                    if (countBinders == 1)
                        InternalCommand.ReleaseGlobalInstances();
                }
            }
            catch (Exception)
            {
                // Exceptions while closing a workbook are discarded.
            }
        }

        public static void SheetActivate(ICommandContextExcel commandContext, _Worksheet sheet)
        {
            try
            {
                if (!commandContext.IsWorkpaper || commandContext.Workpaper.IsFrozen || commandContext.Workpaper.IsPublished)
                    return;

                if (!TBSettings.GetAutoRefresh())
                    return;

                bool refreshNeed = ExcelCommandBarHelper.IsRefreshNeed(commandContext);
                if (refreshNeed)
                    WorkpaperRefreshCommandExcel.Invoke(commandContext, false, false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Outputs the localized captions for the print, preview and share menu items, picking
        /// French when Office runs in French, and resets the preview flag.
        /// </summary>
        public static void SetEventHandler(ICommandContextExcel commandContext, out string menuTextPrintPreview, out string menuTextPrint2, out string menuTextPrint, out string menuTextShareWorkbook)
        {
            try
            {
                // Presumably shows and closes a transient modal form before handlers are attached;
                // its effect is not visible here.
                TransparentSelfClosingForm.ShowModalAndClose();
                ExcelCommandBarHelper.BeforePrintFromPreview = false;

                if (commandContext.IsOfficeFrenchLanguageID)
                {
                    menuTextPrintPreview = Localizer.MenuItem.PrintPreviewFrench;
                    menuTextPrint = Localizer.MenuItem.PrintFrench;
                    menuTextPrint2 = Localizer.MenuItem.Print2French;
                    menuTextShareWorkbook = Localizer.MenuItem.ShareWorkbookFrench;
                }
                else
                {
                    menuTextPrintPreview = Localizer.MenuItem.PrintPreview;
                    menuTextPrint = Localizer.MenuItem.Print;
                    menuTextPrint2 = Localizer.MenuItem.Print2;
                    menuTextShareWorkbook = Localizer.MenuItem.ShareWorkbook;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
