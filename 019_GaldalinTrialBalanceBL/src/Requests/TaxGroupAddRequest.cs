/*
 * Plain data holder naming a trial balance, a tax index string and a grouping list id.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class TaxGroupAddRequest
    {
        public TrialBalanceGuid TrialBalanceGuid { get; set; }
        public string TaxIndex { set; get; }
        public int GroupingListId { set; get; }
    }
}
