using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of FundSubTypeApi
    /// </summary>
    public interface IFundSubTypeApi
    {
        /// <summary>
        /// Method to get all FundSubTypes
        /// </summary>
        /// <returns>List of FundSubTypes.</returns>
        List<FundSubTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get FundSubTypes by fundSubTypeIntId.
        /// </summary>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <param name="?"></param>
        /// <returns>FundSubType</returns>
        FundSubTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int fundSubTypeIntId);
    }
}
