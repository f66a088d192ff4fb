/*
 * Creates the view, presenter and orchestrator of the general ledger report dialog. The presenter
 * takes the view as an argument, so the view is created first.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    public interface ILegacyReportGeneralLedgerCreateFactory
    {
        ILegacyReportGeneralLedgerCreateView GetView();

        ILegacyReportGeneralLedgerCreatePresenter GetPresenter(
            ILegacyReportGeneralLedgerCreateView view
            );

        ILegacyReportGeneralLedgerCreateOrchestrator GetOrchestrator();
    }
}
