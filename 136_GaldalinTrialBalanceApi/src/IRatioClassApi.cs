/*
 * Declares read operations on the ratio classes of one trial balance, identified by a
 * TrialBalanceGuid, with an IApiContext passed on each call. Balances are requested for a period
 * balance type within a grouping list, either for one ratio class by its integer id or for all
 * classes at once, keyed by their DTO.
 */
namespace Galdalin.TrialBalance.Api
{
    using System.Collections.Generic;
    using Galdalin.Engagement.Infrastructure;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.Data;
    using Galdalin.TrialBalance.Infrastructure;

    public interface IRatioClassApi
    {
        List<RatioClassDto> GetAll(IApiContext apiContext, TrialBalanceGuid tbGuid);

        RatioClassDto Get(IApiContext apiContext, TrialBalanceGuid tbGuid, int ratioClassIntId);

        /// <summary>
        /// The result is a nullable decimal, so callers must handle a null balance.
        /// </summary>
        decimal? GetBalance(
            IApiContext apiContext,
            TrialBalanceGuid tbGuid,
            PeriodBalanceTypeDto periodBalanceType,
            int groupingListIntId,
            int ratioClassIntId);

        Dictionary<RatioClassDto, decimal?> GetAllBalance(
            IApiContext apiContext,
            TrialBalanceGuid tbGuid,
            PeriodBalanceTypeDto periodBalanceType,
            int groupingListIntId);
    }
}
