using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of FundApi
    /// </summary>
    public interface IFundApi
    {
        /// <summary>
        /// Method to get all Funds
        /// </summary>
        /// <returns>List of Funds.</returns>
        List<FundDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get Fund by fundIntId.
        /// </summary>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <returns>Fund</returns>
        FundDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int fundIntId);
    }
}
