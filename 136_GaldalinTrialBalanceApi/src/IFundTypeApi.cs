using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of FundTypeApi
    /// </summary>
    public interface IFundTypeApi
    {
        /// <summary>
        /// Method to get all FundTypes
        /// </summary>
        /// <returns>List of FundTypes.</returns>
        List<FundTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get FundTypes by fundTypeIntId.
        /// </summary>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <returns>FundType</returns>
        FundTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int fundTypeIntId);
    }
}
