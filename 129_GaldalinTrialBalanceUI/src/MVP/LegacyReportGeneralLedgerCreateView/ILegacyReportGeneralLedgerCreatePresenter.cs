/*
 * Declares the presenter of the general ledger report dialog, told of each selection change and
 * asked for the result.
 */
namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    public interface ILegacyReportGeneralLedgerCreatePresenter
    {
        void RefreshView();
        LegacyReportGeneralLedgerCreateResult GetResult();
        void SelectedChanged(ColumnViewModel columnViewModel);
    }
}
