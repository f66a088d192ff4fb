/*
 * Declares a disposable view for journal entry details. It has a settable view model, refresh
 * methods for trial balances, journal types, entries, columns, summary and grid, and a method that
 * applies enablements.
 */
using System;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface IWriteupJournalEntryDetailsView : IDisposable
    {
        WriteupJournalEntryDetailsViewModel ViewModel { get; set; }


        void RefreshTrialBalances();

        void SetInitialTrialBalance(TrialBalanceViewModel defaultTrialBalance);

        void ApplyEnablements();

        void RefreshJournalTypes();
        void SetCurrentJournalType(WriteupJournalTypeViewModel defaultJournalType);

        void RefreshEntries();

        void RefreshColumns();
        void RefreshSummary();
        void RefreshGrid();
    }
}
