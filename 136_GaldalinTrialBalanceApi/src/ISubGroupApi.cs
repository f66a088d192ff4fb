/*
 * Declares read operations on sub groups, each addressed within a trial balance by the path
 * grouping list id, then grouping id, then sub group id. Callers can list or fetch sub groups,
 * read their balances for a chosen period balance type, and list the accounts under one sub group.
 */
namespace Galdalin.TrialBalance.Api
{
    using System.Collections.Generic;
    using Galdalin.TrialBalance.Infrastructure;

    public interface ISubGroupApi
    {
        List<SubGroupDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid, int groupingListIntId, int groupingId);

        SubGroupDto Get(
            IApiContext apiContext,
            TrialBalanceGuid tbGuid,
            int groupingListIntId,
            int groupingId,
            int subGroupIntId);

        /// <summary>
        /// Keyed by SubGroupDto; values are nullable, so each entry may carry a null balance.
        /// </summary>
        Dictionary<SubGroupDto, decimal?> GetAllBalances(
            IApiContext apiContext,
            TrialBalanceGuid tbGuid,
            PeriodBalanceTypeDto periodBalanceType,
            int groupingListIntId,
            int groupingId);

        decimal? GetBalance(
            IApiContext apiContext,
            TrialBalanceGuid tbGuid,
            PeriodBalanceTypeDto periodBalanceType,
            int groupingListIntId,
            int groupingId,
            int subGroupIntId);

        List<AccountDto> GetAccountsInSubGroup(
            IApiContext apiContext,
            TrialBalanceGuid tbGuid,
            int groupingListIntId,
            int groupingId,
            int subGroupIntId);
    }
}
