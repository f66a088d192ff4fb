using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of AccouTypeApi
    /// </summary>
    public interface IAccountTypeApi
    {
        /// <summary>
        /// Method to get all account types.
        /// </summary>
        /// <returns>List of account types.</returns>
        List<AccountTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get account types by accountTypeIntId.
        /// </summary>
        /// <param name="accountTypeIntId"></param>
        /// <returns></returns>
        AccountTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, short accountTypeIntId);

        /// <summary>
        /// Method to get balance for AccountType
        /// </summary>
        /// <returns></returns>
        decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int accountTypeIntId);

        /// <summary>
        /// Method to get all balances for the AccountType
        /// </summary>
        /// <returns></returns>
        Dictionary<AccountTypeDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId);
    }
}
