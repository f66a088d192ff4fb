using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Api
{
    /// <summary>
    /// Interface of PeriodBalanceApi
    /// </summary>
    public interface IPeriodBalanceTypeApi
    {
        /// <summary>
        /// Method to get all balance types.
        /// </summary>
        /// <returns>List of balance types.</returns>
        List<PeriodBalanceTypeDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        /// <summary>
        /// Method to get balance type by Id.
        /// <param name="Id"></param>
        /// </summary>
        /// <returns>Balance type.</returns>
        PeriodBalanceTypeDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, short Id);
    }
}
