/*
 * Pastes a TB link into an Excel sheet. Invoke first runs Validate, then opens a
 * ScopeExcelSheetProtection only to learn the sheet's ProtectionStatus; that scope is closed
 * before pasting starts. It then calls CopyPasteTBLink.ValidatePaste and passes InvokePaste to
 * TBLinkPasteExcelOrchestrator.RunWithStateMgr as the callback that receives a
 * TBLinkInsertRequest. Invoke returns 0 on both of its return paths, and failures leave as
 * exceptions.
 */
using System;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.BL.Office.TBLink;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class TBLinkPasteCommandExcel
    {
        public static int Invoke(ICommandContextExcel commandContext)
        {
            try
            {
                Validate(commandContext);

                ProtectionStatus protectionStatus;
                using (var excelSheetProtection = new ScopeExcelSheetProtection(
                    commandContext.Sheet, commandContext.IsEnhancedReport, true, out protectionStatus))
                {
                    // When changing cells are not unlocked, a message box is shown and 0 is
                    // returned. The protection scope is disposed on the way out.
                    if (protectionStatus == ProtectionStatus.ChangingCellsNotUnLocked)
                    {
                        ErrorHandler.DisplayMessageBox(MessageId.ErrTBLinkChangingCellsNotUnlocked,
                            MsgBoxStyle.Critical);
                        return 0;
                    }
                }

                // ValidatePaste runs after the protection scope has closed and before the
                // orchestrator starts.
                var tbLinkPaster = new CopyPasteTBLink();
                tbLinkPaster.ValidatePaste(commandContext);
                var orchestrator = new TBLinkPasteExcelOrchestrator(commandContext);
                orchestrator.RunWithStateMgr(InvokePaste);
                return 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void Validate(ICommandContextExcel commandContext)
        {
            try
            {
                if (commandContext.Workbook == null)
                    throw new ErrorMessageException(MessageId.ErrDatabaseCorrupt);
                // A protected selection is rejected only in an enhanced report.
                if (commandContext.ExcelApp.IsSelectionProtected() && commandContext.IsEnhancedReport)
                    throw new ErrorMessageException(MessageId.ErrTBLinkChangingCellsNotUnlocked,
                        MsgBoxStyle.Critical);
                if (commandContext.AvailableOnlyInEngagement)
                    throw new ErrorMessageException(MessageId.ErrOperationOnlyAvailableInEngagement);
                if (commandContext.Workpaper.IsTrialBalance)
                    throw new ErrorMessageException(MessageId.ErrTBLinkFromWpOnly);
            }
            catch (Exception)
            {
                throw;
            }
        }

        private static void InvokePaste(TBLinkInsertRequest request)
        {
            try
            {
                // InvokePaste does not use the caller's context. It builds a new one from
                // ExcelInProcGlobals.ExcelApp, tagged with origin UIRibbonExcel and command
                // TBLinkDynamicPaste.
                var commandContext = CommandContextExcel.CreateInstance(ExcelInProcGlobals.ExcelApp,
                    Enums.CommandOrigin.UIRibbonExcel, Enums.CommandId.TBLinkDynamicPaste);
                var tbLinkPaster = new TBLinkPasteActionExcel(commandContext, request);
                tbLinkPaster.Paste();
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
