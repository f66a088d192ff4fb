/*
 * Runs the import conversion wizard from Word or Excel and, in Excel, follows up a valid import.
 * There are two Excel entry points, one for PDF and one for clipboard data after
 * ImportPasteTrialBalanceValidationExcel.Validate. Each gets a WorkpaperGuid back and passes a
 * valid one to ReactAfterImportConversionWizard. That method activates the imported workbook if
 * Excel has it open and refreshes it through a context built for it. Otherwise it opens the
 * workpaper through AutoAppProxy, asking the user first unless it is already reported open.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.TB;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Commands.Office.WM;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Excel.Application;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class ImportConversionWizardCommandOffice
    {
        [Trace]
        public static void Invoke(ICommandContextWord commandContext)
        {
            commandContext.WordApp.System.Cursor = Microsoft.Office.Interop.Word.WdCursorType.wdCursorNormal;

            // The Word overload discards the wizard's result, so no workbook activation or refresh
            // follows a Word import.
            ImportConversionWizardCommand.Invoke(commandContext, ImportSourceType.Pdf, TBProcess.OpenTbWizard);

            commandContext.WordApp.ActiveWindow.SetFocus();

        }
        [Trace]
        public static void Invoke(ICommandContextExcel commandContext)
        {
            var trialBalanceImported = ImportConversionWizardCommand.Invoke(commandContext, ImportSourceType.Pdf, TBProcess.OpenTbWizard);

            if (trialBalanceImported.IsValid)
                ReactAfterImportConversionWizard(commandContext, trialBalanceImported);

        }

        public static void InvokePasteTrialBalance(ICommandContextExcel commandContext)
        {
            ImportPasteTrialBalanceValidationExcel.Validate(commandContext);

            var trialBalanceImported = ImportConversionWizardCommand.Invoke(commandContext,
                ImportSourceType.ClipboardPasted, TBProcess.PasteTBWizard);

            if (trialBalanceImported.IsValid)
                ReactAfterImportConversionWizard(commandContext, trialBalanceImported);
        }

        [Trace]
        private static void ReactAfterImportConversionWizard(ICommandContextExcel commandContext, WorkpaperGuid trialBalanceImported)
        {
            // A version string such as "14.0" parses to major 14, which is below 15 and triggers
            // BringToTop, while "16.0" skips it.
            if (Version.Parse(commandContext.ExcelApp.Version).Major < 15)
            {
                ExcelGlobalFunctions.BringToTop(commandContext.ExcelApp);
            }

            if (!trialBalanceImported.IsValid)
                return;

            var workbook = ExcelGlobalFunctions.GetWorkbookByGuids(commandContext.ExcelApp,
                    commandContext.BinderGuid, trialBalanceImported);

            if (workbook != null)
            {
                if (commandContext.ExcelApp.ActiveWorkbook != workbook)
                {
                    // Activation is skipped when the workbook is already active. Otherwise it runs
                    // inside a disposable scope created with false for event enabling, which ends
                    // right after the call.
                    using (new ScopeExcelEnableEvents(commandContext.ExcelApp, false))
                    {
                        workbook.Activate();
                    }
                }

                // A new context targets the imported workbook and its active sheet, because the
                // caller's context may point at another workbook; the refresh below runs against
                // it.
                var commandContextOther =
                    (ICommandContextExcel)Infrastructure.Factories.CommandContextFactory.CreateInstance(typeof(Galdalin.TrialBalance.BL.Office.CommandContextExcel),
                        commandContext.ExcelApp,
                        workbook,
                        workbook.ActiveSheet,
                        Galdalin.TrialBalance.BL.Enums.CommandOrigin.FileRibbon,
                        Galdalin.TrialBalance.BL.Enums.CommandId.TrialBalanceCommandsTBReport);

                WorkpaperRefreshCommandExcel.Invoke(commandContextOther, false, false, false);

            }
            else if (AutoAppProxy.IsWPOpen(commandContext.BinderGuid, trialBalanceImported) ||
                ErrorHandler.DisplayMessageBox(MessageId.OfflineOpenWorkpaperWouldYouLikeToGo,
                    Microsoft.VisualBasic.Constants.vbYesNo | Microsoft.VisualBasic.Constants.vbCritical | Microsoft.VisualBasic.Constants.vbQuestion) == (int)Microsoft.VisualBasic.Constants.vbYes)
            {
                // This is reached when AutoAppProxy already reports the workpaper open, or when
                // the user answers Yes. Because || short-circuits, no prompt appears in the first
                // case.
                AutoAppProxy.OpenWorkpaper(commandContext.BinderGuid, trialBalanceImported);
            }

        }
    }
}
