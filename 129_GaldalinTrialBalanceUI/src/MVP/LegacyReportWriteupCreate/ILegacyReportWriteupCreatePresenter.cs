/*
 * Declares a presenter contract: attach a view, react to trial balance and selection changes,
 * select or clear all types, refresh, and create reports.
 */
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    public interface ILegacyReportWriteupCreatePresenter
    {
        void Attach(ILegacyReportWriteupCreateView view);

        bool CreateReports();

        void TrialBalanceChanged(TrialBalanceViewModel trialBalanceViewModel);

        void SelectedChanged();

        void SelectAllTypes();

        void UnselectAllTypes();

        void Refresh();
    }
}
