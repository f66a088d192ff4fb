/*
 * Declares the source-changes dialog, which shows trial balances from its view model and is shown
 * and closed on request.
 */
namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    using System;

    public interface IImportSourceTbChangesView : IDisposable
    {
        ImportSourceTbChangesViewModel ViewModel { get; set; }

        void ApplyTrialBalances();
        void ApplyEnablements();
        void Attach(IImportSourceTbChangesPresenter presenter);
        void ShowDialog();
        void Close();
    }
}
