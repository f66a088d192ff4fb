/*
 * Inserts a TB link into the active Excel cell as a nonmodal command. InvokeNonmodal turns off
 * screen updating, checks the workbook, selection protection, engagement and binder state, and
 * records the active cell's trimmed formula and font. It then passes these to TBLinkInsertCommand
 * along with InvokeInsert as the callback. InvokeInsert builds a fresh Ribbon-origin TBLink
 * context, reapplies the recorded font to that context's cell and runs TBLinkInsertActionExcel.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class TBLinkInsertCommandExcel
    {
        public static void InvokeNonmodal(ICommandContextExcel commandContext)
        {
            // Declared outside the using statement because ScopeExcelSheetProtection fills it
            // through an out parameter.
            ProtectionStatus protectionStatus;
            try
            {
                var xlApp = commandContext.ExcelApp;
                using (new ScopeExcelScreenUpdating(xlApp, false))
                {
                    if (commandContext.Workbook == null)
                        throw new ErrorMessageException(MessageId.CouldNotAccessWorksheet);

                    // A protected selection stops the command only for enhanced reports, and
                    // otherwise execution continues.
                    if (ExcelApplication.IsSelectionProtected(xlApp))
                    {
                        if (commandContext.IsEnhancedReport)
                            throw new ErrorMessageException(MessageId.CannotAccessWorksheetOrCell, MsgBoxStyle.Critical);
                    }

                    if (commandContext.AvailableOnlyInEngagement)
                        throw new ErrorMessageException(MessageId.CommandAvailableOnlyWithinEngagement);

                    // - workpaper tab must not be the trial balance
                    if (commandContext.Workpaper.IsTrialBalance)
                        throw new ErrorMessageException(MessageId.CommandNotAvailableForTB);

                    // - binder must have a TB
                    if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
                        throw new ErrorMessageException(MessageId.WorkpaperMustBeTrialBalance, MsgBoxStyle.Critical);

                    // True only for an LS report workpaper that is an enhanced report on the
                    // workbook's first sheet, and then the protection check below is skipped.
                    var adjustFontSettings = commandContext.Workpaper.IsLSReport && commandContext.IsEnhancedReport && xlApp.ActiveWorkbook.ActiveSheet.Index == 1;
                    if (!adjustFontSettings)
                    {
                        // The scope opens and closes immediately, and its only effect here is a
                        // RestoreFailed status, which aborts the command.
                        using (new ScopeExcelSheetProtection(commandContext.Sheet, commandContext.IsEnhancedReport, true, out protectionStatus))
                        {
                            if (protectionStatus == ProtectionStatus.RestoreFailed)
                                throw new ErrorMessageException(MessageId.CannotAccessWorksheetOrCell, MsgBoxStyle.Critical);
                        }
                    }

                    // Convert.ToString turns a null formula into an empty string, so Trim never
                    // runs on null.
                    string formula = Convert.ToString(xlApp.ActiveCell.Formula).Trim();
                    var excelFontInformation = new ExcelFontInformation();
                    // The font is captured now so InvokeInsert can put the same formatting back on
                    // the cell it writes.
                    var fontInfo = excelFontInformation.Capture(xlApp.ActiveCell.Font);
                    TBLinkInsertCommand.InvokeNonmodal(commandContext, formula, fontInfo, InvokeInsert);
                }
            }
            catch (ErrorMessageException errorMessageException)
            {
                GaldalinTrace.WriteException(errorMessageException);
                errorMessageException.DisplayErrorMessage();
            }
            catch (OutOfMemoryException oomExcp)
            {
                GaldalinTrace.WriteException(oomExcp);
                // Thrown from inside a catch block, so the ErrorMessageException handler above
                // does not catch it and it propagates to the caller.
                throw new ErrorMessageException(MessageId.OutOfMemory);
            }
        }

        private static void InvokeInsert(TBLinkInsertRequest request)
        {
            // The callback builds its own context from the in-process Excel application, so the
            // cell it uses is read when the callback runs.
            var commandContext = CommandContextExcel.CreateInstance(
                (_Application)ExcelInProcGlobals.ExcelApp,
                BL.Enums.CommandOrigin.Ribbon,
                BL.Enums.CommandId.TBLink);
            var excelFontInformation = new ExcelFontInformation();
            excelFontInformation.Apply(request.FontInfo, commandContext.Cell.Font);
            var operation = new TBLinkInsertActionExcel(commandContext, request);
            operation.Insert();
        }
    }
}
