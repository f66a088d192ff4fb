/*
 * Creates the collaborators of the legacy write-up report feature. These are the error handler,
 * view, presenter, model and orchestrator, plus license and binder queries, the write-up sheet and
 * the Excel helper.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    using Galdalin.TrialBalance.BL.LegacyReportWriteupCreate;
    using Galdalin.TrialBalance.BL.Queries;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.LegacyReports;
    using Galdalin.TrialBalance.LegacyReports.Reports.LegacyWriteupCreate;
    using Galdalin.TrialBalance.UI.MVP.IViews;

    public interface ILegacyReportWriteupCreateFactory
    {
        IErrorHandler CreateErrorHandler();
        ILegacyReportWriteupCreateView CreateView();
        ILegacyReportWriteupCreatePresenter CreatePresenter();
        /// <summary>
        /// The license and binder queries come from the same factory as the UI parts, so one
        /// factory instance supplies both.
        /// </summary>
        ILicenseEntityQueries CreateLicenseQueries();
        ILegacyReportWriteupCreateOrchestrator CreateOrchestator();
        IBinderEntityQueries CreateBinderEntityQueries();
        ILegacyWriteupSheet CreateLegacyWriteupSheet();
        ILegacyReportWriteupCreateModel CreateModel();
        ILegacyReportWriteupCreateExcel CreateExcel();
    }
}
