/*
 * Declares the dialog for creating a legacy write-up report. The presenter attaches through Attach
 * and supplies a view model with Set. It then asks the view to bind trial balances and journal
 * types, select a trial balance, and focus or apply the report name.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System;
    using MVP.LegacyReportWriteupCreate;

    public interface ILegacyReportWriteupCreateView : IDisposable
    {
        void ShowDialog();
        void Set(LegacyReportWriteupCreateViewModel viewModel);
        void Attach(ILegacyReportWriteupCreatePresenter presenter);
        void FocusReportName();
        void BindAvailalbeWriteupJournalTypes();
        void ForceForegroundWindow();
        void BindAvailableTrialBalances();
        void SelectTrialBalance(TrialBalanceViewModel currentTrialBalance);
        void ApplyReportName();
    }
}
