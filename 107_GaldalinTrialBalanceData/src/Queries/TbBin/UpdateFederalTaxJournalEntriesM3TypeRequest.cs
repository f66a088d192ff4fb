/*
 * Holds the trial balance id, account id and journal entry M3 type for one update, and has no
 * behavior of its own.
 */
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class UpdateFederalTaxJournalEntriesM3TypeRequest
    {
        public UpdateFederalTaxJournalEntriesM3TypeRequest() { }

        public long TrialBalanceId { get; set; }
        public int AccountId { get; set; }
        public int JournalEntryM3Type { get; set; }
    }
}
