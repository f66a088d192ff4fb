/*
 * Declares the general ledger report dialog, which holds its view model and takes a presenter
 * through AttachPresenter.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    using System;

    public interface ILegacyReportGeneralLedgerCreateView : IDisposable
    {
        LegacyReportGeneralLedgerCreateViewModel ViewModel { get; set; }
        void AttachPresenter(ILegacyReportGeneralLedgerCreatePresenter presenter);
        void ShowDialog();
    }
}
