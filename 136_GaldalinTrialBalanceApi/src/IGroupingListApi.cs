using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of GroupListApi
    /// </summary>
    public interface IGroupingListApi
    {
        /// <summary>
        /// Method to get all GroupingLists.
        /// </summary>
        /// <returns>List of GroupinLists.</returns>
        List<GroupingListDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get GroupingList by groupingListIntId.
        /// </summary>
        /// <returns>GroupingList.</returns>
        GroupingListDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId);
    }
}
