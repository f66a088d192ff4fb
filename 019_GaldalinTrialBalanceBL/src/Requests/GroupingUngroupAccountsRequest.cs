/*
 * Public-field data holder naming a trial balance, a grouping list id and a group id.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Requests
{
    public class GroupingUngroupAccountsRequest
    {
        public TrialBalanceGuid TrialBalanceGuid;
        public int GroupingListId;
        public int GroupId;
    }
}
