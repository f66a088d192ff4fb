/*
 * Carries the inputs and gathers the output of an account-balance request between a source and a
 * destination trial balance. Each side is named by an integer id, a TrialBalanceGuid, a column id
 * and a type id, and the resulting AccountBalanceDifferenceModel entries are collected in Results.
 */
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Data.Requests.ImportEngagementTb
{
    public class GetImportTbAccountBalanceInfoDataRequest
    {
        public RequestResults Results { get; set; }
        public long SourceTrialBalanceIntId { get; set; }
        public long DestinationTrialBalanceIntId { get; set; }
        public Infrastructure.TrialBalanceGuid SourceTrialBalanceGuid { get; set; }
        public Infrastructure.TrialBalanceGuid DestinationTrialBalanceGuid { get; set; }
        public int SourceColumnId { get; set; }
        public int DestinationColumnId { get; set; }
        public int DestinationTrialBalanceTypeId { get; set; }
        public int SourceTrialBalanceTypeId { get; set; }
        public GetImportTbAccountBalanceInfoDataRequest()
        {
            // Results and its list are built here so both are non-null from construction, and
            // entries can be added without a check first.
            Results = new RequestResults();
        }

        public class RequestResults
        {
            public List<AccountBalanceDifferenceModel> AccountBalanceInfos { get; set; }
            public RequestResults()
            {
                AccountBalanceInfos = new List<AccountBalanceDifferenceModel>();
            }
        }
    }
}
