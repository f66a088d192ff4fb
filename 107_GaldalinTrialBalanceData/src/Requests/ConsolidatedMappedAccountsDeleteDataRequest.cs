/*
 * Holds a long trial balance id and an int grouping list id; no logic.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
	public class ConsolidatedMappedAccountsDeleteDataRequest
    {
        public long TrialBalanceId { get; set; }
        public int GroupingListId { get; set; }
    }
}
