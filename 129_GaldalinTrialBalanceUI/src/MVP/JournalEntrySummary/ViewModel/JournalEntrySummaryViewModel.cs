/*
 * Plain data holder for the journal entry summary screen. It holds the selected trial balance and
 * entry type with their lists, all entries and the selected subset, and a read-only flag. The
 * constructor leaves every reference field null.
 */
using Galdalin.TrialBalance.BL.Entities;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntrySummary.ViewModel
{
    public class JournalEntrySummaryViewModel
    {
        public bool IsReadOnly;
        public TrialBalanceViewModel TrialBalance;
        public List<TrialBalanceViewModel> TrialBalances;
        public JournalEntryTypeViewModel JournalEntryType;
        public List<JournalEntryTypeViewModel> JournalEntryTypes;
        public List<JournalEntryViewModel> SelectedEntries;
        public List<JournalEntryViewModel> Entries;

        public JournalEntrySummaryViewModel()
        {
        }
    }
}
