/*
 * Declares the presenter contract for the writeup journal entry details screen. Its methods attach
 * a view and refresh trial balances, accounts, journal types, entries and type options. They also
 * react to changes of trial balance, journal type and focused entry, and validate, save or delete
 * entries. Finally, they supply defaults for a new entry; the date, reference number and account
 * defaults take the most recent entry as input.
 */
using System;
using Galdalin.TrialBalance.BL.Models;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public interface IWriteupJournalEntryDetailsPresenter
    {
        void AttachView(IWriteupJournalEntryDetailsView view);

        #region +TrialBalance

        void RefreshView();

        void HandleEditJournalTypes();
        void HandleEditJournalTypeOptions();

        #endregion

        void RefreshTrialBalances();

        void SetInitialTrialBalance();

        void CurrentTrialBalanceChanged();

        void RefreshAccounts();
        void RefreshJournalTypes();

        /// <summary>
        /// The id is nullable, so a caller can pass no default journal type.
        /// </summary>
        void SetDefaultCurrentJournalType(int? defaultJournalTypeId);

        void CurrentJournalTypeChanged();

        void RefreshEntries();

        void RefreshJournalTypeOptions();

        ValidationResult ValidateEntry(WriteupJournalEntryViewModel entry);

        ValidationResult ValidateEntryField(WriteupJournalEntryViewModel currentEntry, string fieldName, object value);

        void DeleteEntry(WriteupJournalEntryViewModel viewModel);

        void SaveEntry(WriteupJournalEntryViewModel currentEntry);

        DateTime GetNewEntryDate(WriteupJournalEntryViewModel mostRecent);

        string GetNewReferenceNumber(WriteupJournalEntryViewModel mostRecent);

        int? GetNewAccount(WriteupJournalEntryViewModel mostRecent);

        void FocusedEntryChanged();

        decimal GetNewCredit();

        decimal GetNewDebit();

        void UnloadLiveEdit(TrialBalanceViewModel trialBalance);

        void HandleClose();
        void Initalize(WriteupJournalEntryViewModel vm);
        void Closing(bool close);
    }
}
