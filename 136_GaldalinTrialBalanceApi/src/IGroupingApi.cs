using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of GroupApi
    /// </summary>
    public interface IGroupingApi
    {
        /// <summary>
        /// Method to get all groups.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="groupingListIntId"></param>
        /// <returns></returns>
        List<GroupingDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId);

        /// <summary>
        /// Method to get grouping by groupId.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="groupingListIntId"></param>
        /// <param name="groupingId"></param>
        /// <returns></returns>
        GroupingDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId);

        /// <summary>
        /// Method to get the accounts in a group.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="groupingListIntId"></param>
        /// <param name="groupingId"></param>
        /// <returns></returns>
        List<AccountDto> GetAccountsInGroup(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId);

        /// <summary>
        /// Method to get balances for all the groups.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="groupinglistIntId"></param>
        /// <param name="periodBalanceType"></param>
        /// <returns></returns>
        Dictionary<GroupingDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupinglistIntId, PeriodBalanceTypeDto periodBalanceType);

        /// <summary>
        /// Method to get the balance for a group.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="periodBalanceType"></param>
        /// <param name="groupinglistIntId"></param>
        /// <param name="groupingId"></param>
        /// <returns></returns>
        decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupinglistIntId, int groupingId);
        
        /// <summary>
        /// Method to get the balance for a group.
        /// </summary>
        /// <param name="tbGuid"></param>
        /// <param name="periodBalanceType"></param>
        /// <param name="groupinglistIntId"></param>
        /// <param name="groupingId"></param>
        /// <returns></returns>
        decimal? GetBalanceNonSubgroup(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupinglistIntId, int groupingId);

        /// <summary>
        /// Method to update grouping for the account
        /// </summary>
        /// <param name="request"></param>
        RequestResult Update(IApiContext apiContext, TbUpdateAccountGroupingsRequestDto request);

    }
}
