/*
 * Pairs a source and a destination trial balance, each named by an integer id and a
 * TrialBalanceGuid, with a start and an end column id. The
 * PriorPeriodAccountBalanceDifferenceModel entries produced for them are held in Results, which
 * the constructor creates.
 */
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Requests.ImportEngagementTb
{
    public class GetImportTbPriorPeriodAccountBalanceInfoDataRequest
    {
        public long SourceTrialBalanceIntId { get; set; }
        public long DestinationTrialBalanceIntId { get; set; }
        public Infrastructure.TrialBalanceGuid SourceTrialBalanceGuid { get; set; }
        public Infrastructure.TrialBalanceGuid DestinationTrialBalanceGuid { get; set; }
        public int StartColumnId { get; set; }
        public int EndColumnId { get; set; }
        public RequestResults Results { get; set; }

        public GetImportTbPriorPeriodAccountBalanceInfoDataRequest()
        {
            Results = new RequestResults();
        }

        public class RequestResults
        {
            public List<PriorPeriodAccountBalanceDifferenceModel> AccountBalanceInfos { get; set; }
            public RequestResults()
            {
                // The list starts empty rather than null, so no results means a zero-count list,
                // and additions need no prior check.
                AccountBalanceInfos = new List<PriorPeriodAccountBalanceDifferenceModel>();
            }
        }

    }
}
