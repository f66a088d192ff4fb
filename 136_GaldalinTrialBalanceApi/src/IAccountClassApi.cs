using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of AccountClassApi
    /// </summary>
    public interface IAccountClassApi
    {
        /// <summary>
        /// Method to get all accountClasses.
        /// </summary>
        /// <returns>List of AccountClasses.</returns>
        List<AccountClassDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get AccountClasses by accountClassIntId.
        /// </summary>
        /// <param name="accountClassIntId"></param>
        /// <returns></returns>
        AccountClassDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int accountClassIntId);

        /// <summary>
        /// Method to get balance for AccountClass
        /// </summary>
        /// <returns></returns>
        decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId, int accountClassIntId);

        /// <summary>
        /// Method to get all balances for the AccountClasses
        /// </summary>
        /// <returns></returns>
        Dictionary<AccountClassDto, decimal?> GetAllBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, int groupingListIntId);
    }
}
