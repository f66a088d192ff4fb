/*
 * Starts the legacy general ledger report from Excel for either the current period or year to
 * date. Both entry points run the same sequence: shared context checks, a factory-built
 * orchestrator run through its state manager, an early return on cancel, then a
 * LegacyGeneralLedgerReport created from the orchestrator result's journal entry type. The
 * year-to-date path also requires a monthly binder before any of that work starts. The checks in
 * ValidateBefore throw ErrorMessageException, so failures leave these methods as exceptions
 * instead of messages.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class LegacyReportGeneralLedgerCreateCommandOffice
    {
        public static void InvokeForGLCurrent(ICommandContextExcel commandContext)
        {
            ValidateBefore(commandContext);

            // - factory
            var factory = new LegacyReportGeneralLedgerCreateFactory(commandContext);

            // - get orchestrator
            var orchestrator = factory.GetOrchestrator();

            // - run orchestrator
            var result = orchestrator.RunWithStateMgr();
            if (result.IsCancel)
                return;

            // - create report
            var report = new LegacyReports.LegacyGeneralLedgerReport(() => DelegateInstances.ProgressBarFactory());
            report.CreateCurrent(
                commandContext.ExcelApp as Application,
                commandContext.BinderGuid,
                commandContext.WorkpaperGuid,
                result.JournalEntryTypeId);
        }

        public static void InvokeForGLYTD(ICommandContextExcel commandContext)
        {
            ValidateBefore(commandContext);

            // Checked after the shared validation but before the orchestrator runs, so a
            // non-monthly binder never reaches the dialog step.
            if (commandContext.Binder.PeriodSequenceType != PeriodType.Monthly)
            {
                // Unlike the checks in ValidateBefore, this case shows its message directly and
                // returns rather than throwing.
                ErrorHandler.DisplayMessageBox(MessageId.WorksheetMustBeMonthlyForYTD, MsgBoxStyle.Exclamation);
                return;
            }

            // - factory
            var factory = new LegacyReportGeneralLedgerCreateFactory(commandContext);

            // - get orchestrator
            var orchestrator = factory.GetOrchestrator();

            // - run orchestrator
            var result = orchestrator.RunWithStateMgr();
            if (result.IsCancel)
                return;

            // - create report
            var gl = new LegacyReports.LegacyGeneralLedgerReport(() => DelegateInstances.ProgressBarFactory());
            gl.CreateYTD(
                commandContext.ExcelApp as Application,
                commandContext.BinderGuid,
                commandContext.WorkpaperGuid,
                result.JournalEntryTypeId);
        }

        /// <summary>
        /// The workbook check comes first, so the later checks that read Workpaper only run once a
        /// workbook is present.
        /// </summary>
        private static void ValidateBefore(ICommandContextExcel commandContext)
        {
            // - common checks
            if (commandContext.Workbook == null)
                throw new Infrastructure.ErrorMessageException(Infrastructure.MessageId.CouldNotAccessWorksheet);
            if (commandContext.AvailableOnlyInEngagement)
                throw new Infrastructure.ErrorMessageException(Infrastructure.MessageId.CommandAvailableOnlyWithinEngagement);
            if (!commandContext.Workpaper.IsTrialBalance)
                throw new Infrastructure.ErrorMessageException(Infrastructure.MessageId.CommandAvailableOnlyInTrialBalance);
        }
    }
}
