/*
 * Declares a disposable journal types dialog view with a settable view model, presenter
 * attachment, refresh and modal display.
 */
using System;
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface IWriteupJournalTypesView : IDisposable
    {
        WriteupJournalTypesViewModel ViewModel { get; set; }

        void AttachPresenter(IWriteupJournalTypesPresenter presenter);

        void RefreshView();

        void ShowDialog();
    }
}
