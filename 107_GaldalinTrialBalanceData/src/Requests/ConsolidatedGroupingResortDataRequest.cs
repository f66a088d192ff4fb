/*
 * Pairs a trial balance id with a grouping list id and has no logic.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    public class ConsolidatedGroupingResortDataRequest
    {
        public long TrialBalanceId { get; set; }

        public int GroupingListId { get; set; }
    }
}
