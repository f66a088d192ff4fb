// The write-up journal entry dialog's view models: their source is not in the tree. Built from what the translator,
// presenters and views read and write of them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    /// <summary>One write-up journal type of the journal type combo.</summary>
    public class WriteupJournalTypeViewModel
    {
        public int? Id { get; set; }
        public string Name { get; set; }
        public string Abbreviation { get; set; }
        public string DisplayName { get; set; }
    }

    /// <summary>The entry defaults (date, reference, account) set for one journal type.</summary>
    public class WriteupJournalTypeOptionsViewModel
    {
        public short WriteUpJournalTypeId { get; set; }
        public WriteupOptionsSettings.Date DateSetting { get; set; }
        public DateTime? SpecificDate { get; set; }
        public WriteupOptionsSettings.Reference ReferenceNumberSetting { get; set; }
        public WriteupOptionsSettings.Account AccountSetting { get; set; }
    }

    /// <summary>
    /// One journal entry row. Setting Initialized marks the row's current values as its starting point: HasEdits
    /// tells whether the row was changed since.
    /// </summary>
    public class WriteupJournalEntryViewModel
    {
        private object[] _initialValues;

        public Guid? EntryGuid { get; set; }
        public int Id { get; set; }
        public DateTime EntryDate { get; set; }
        public string ReferenceNumber { get; set; }
        public int? AccountId { get; set; }
        public string TransactionDescription { get; set; }
        public decimal Debit { get; set; }
        public decimal Credit { get; set; }

        public bool Initialized
        {
            get { return _initialValues != null; }
            set { _initialValues = value ? Values() : null; }
        }

        public bool HasEdits()
        {
            return _initialValues != null && !_initialValues.SequenceEqual(Values());
        }

        /// <summary>The row's validation errors are shown by the grid from the validation results; none are kept here.</summary>
        public void ClearErrors()
        {
        }

        private object[] Values() => new object[] { EntryDate, ReferenceNumber, AccountId, TransactionDescription, Debit, Credit };
    }

    /// <summary>The write-up journal entry dialog: trial balance, journal type, its entries and the enabled actions.</summary>
    public class WriteupJournalEntryDetailsViewModel
    {
        public List<TrialBalanceViewModel> TrialBalances { get; set; }
        public TrialBalanceViewModel CurrentTrialBalance { get; set; }
        public TrialBalanceViewModel PreviousTrialBalance { get; set; }
        public List<AccountViewModel> Accounts { get; set; }
        public List<WriteupJournalTypeViewModel> JournalTypes { get; set; }
        public WriteupJournalTypeViewModel CurrentJournalType { get; set; }
        public WriteupJournalTypeOptionsViewModel CurrentTypeOptions { get; set; }
        public BindingList<WriteupJournalEntryViewModel> JournalEntries { get; set; }
        public WriteupJournalEntryViewModel FocusedEntry { get; set; }
        public bool IsOnNewRow { get; set; }
        public bool IsReadOnly { get; set; }
        public bool EnableNewEntry { get; set; }
        public bool EnableDeleteEntry { get; set; }
        public bool EnableOptions { get; set; }
        public bool EnableJournalSetup { get; set; }
        public bool EnableNewRow { get; set; }

        /// <summary>
        /// Credits less debits of the entries: below zero the debits exceed the credits (a new row is defaulted to
        /// the missing credit), above zero the credits exceed the debits.
        /// </summary>
        public decimal Difference => JournalEntries == null ? decimal.Zero : JournalEntries.Sum(e => e.Credit) - JournalEntries.Sum(e => e.Debit);
    }
}
