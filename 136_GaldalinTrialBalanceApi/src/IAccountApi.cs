using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of AccountApi
    /// </summary>
    public interface IAccountApi
    {
        /// <summary>
        /// Method to get all accounts
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        List<AccountDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// method to get an account by Id
        /// </summary>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <returns></returns>
        AccountDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int accountIntId);

        /// <summary>
        /// method to get balances for all accounts
        /// </summary>
        /// <param name="?"></param>
        /// <returns></returns>
        Dictionary<AccountDto, decimal?> GetAllBalances(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType);

        /// <summary>
        /// method to get balance for a specific account
        /// </summary>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <returns></returns>
        decimal? GetBalance(IApiContext apiContext, TrialBalanceGuid tbGuid, PeriodBalanceTypeDto periodBalanceType, AccountDto account);

        /// <summary>
        /// Method to update trial balance account, for accounts already in TB.
        /// </summary>
        /// <param name="updateRequest"></param>
        void Update(IApiContext apiContext, TbUpdateRequestDto request);
        /// <summary>
        /// Method to update trial balance account, for accounts already in TB.
        /// </summary>
        /// <param name="updateRequest"></param>
        void Update(IApiContext apiContext, TbBalanceUpdateRequestDto request);

        /// <summary>
        /// Method to update Fund of an account
        /// </summary>
        /// <param name="request"></param>
        void Update(IApiContext apiContext, AccountUpdateFundRequestDto request);

    }
}
