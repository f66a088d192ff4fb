/*
 * Bundles a trial balance id, a short column id and an int journal entry number; each defaults to
 * zero until set.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
	public class ConsolidatedBalancesAndM3JournalEntryClearAllDataRequest
    {
        public long TrialBalanceId { get; set; }
        public short ColumnId { get; set; }
        public int JournalEntryNo { get; set; }
    }
}
