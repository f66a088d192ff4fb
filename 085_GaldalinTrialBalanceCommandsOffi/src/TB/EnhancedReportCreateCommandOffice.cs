/*
 * Creates enhanced reports from Excel: a journal entry report and a trial balance detail report.
 * Each public method passes a lambda over its private counterpart to TBStateMgr.Run, tagged with
 * its own TBProcess value. The private method checks three conditions in order before it delegates
 * to EnhancedReportCreateCommand. The first failed check throws ErrorMessageException with a
 * message id, so later checks and the report creation are skipped.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Commands.TB;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.Commands.Office.TB
{
    public static class EnhancedReportCreateCommandOffice
    {

       
        [Trace]
        public static void InvokeCreateJeReport(ICommandContextExcel commandContext)
        {
            // The lambda captures commandContext, so the checks and the report creation run only
            // when TBStateMgr.Run invokes it.
            TBStateMgr.Run(commandContext, TBProcess.EnhancedJeReport, () => InvokeCreateJeReportInternal(commandContext));

        }

        private static void InvokeCreateJeReportInternal(ICommandContextExcel commandContext)
        {

            if (!commandContext.IsWorkpaper)
            {
                throw new ErrorMessageException(MessageId.ActionRequiresWorkpaperOpen);
            }
            if (!LicenseEntityQueries.HasWMLicenseAndRightsToInsertWorkpaper(commandContext.BinderGuid))
            {
                throw new ErrorMessageException(MessageId.MustHaveWMLicenseInOrderToInsertWorkPaer);
            }
            // Only this failure passes vbCritical as an extra argument to the exception; the two
            // earlier checks pass the message id alone.
            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
            {
                throw new ErrorMessageException(MessageId.TBNotImported, Constants.vbCritical);
            }

            EnhancedReportCreateCommand.InvokeCreateJeReport(commandContext);
        }
        [Trace]
        public static void InvokeCreateTbReport(ICommandContextExcel commandContext)
        {
            TBStateMgr.Run(commandContext, TBProcess.EnhancedReportDetail, () => InvokeCreateTbReportInternal(commandContext));

        }

        /// <summary>
        /// These are the same three checks as in the JE variant, in the same order, so changing one
        /// means changing both.
        /// </summary>
        private static void InvokeCreateTbReportInternal(ICommandContextExcel commandContext)
        {

            if (!commandContext.IsWorkpaper)
            {
                throw new ErrorMessageException(MessageId.ActionRequiresWorkpaperOpen);
            }
            if (!LicenseEntityQueries.HasWMLicenseAndRightsToInsertWorkpaper(commandContext.BinderGuid))
            {
                throw new ErrorMessageException(MessageId.MustHaveWMLicenseInOrderToInsertWorkPaer);
            }
            if (!commandContext.Binder.HasTrialBalanceNotInTrashOrConflict())
            {
                throw new ErrorMessageException(MessageId.TBNotImported, Constants.vbCritical);
            }

            EnhancedReportCreateCommand.InvokeCreateTbReport(commandContext);
        }
    }
}
