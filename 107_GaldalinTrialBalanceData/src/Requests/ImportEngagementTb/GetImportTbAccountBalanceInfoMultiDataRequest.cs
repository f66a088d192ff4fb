/*
 * Carries the settings for comparing account balances between a source and a destination trial
 * balance, along with a results object that collects the comparison rows.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Requests.ImportEngagementTb
{
    public class GetImportTbAccountBalanceInfoMultiDataRequest
    {
        public class RequestResults
        {
            public List<AccountBalanceDifferenceModel> AccountBalanceInfos { get; set; }

            public RequestResults()
            {
                this.AccountBalanceInfos = new List<AccountBalanceDifferenceModel>();
            }
        }

        /// <summary>
        /// Results and its list are created up front, so callers can add to
        /// Results.AccountBalanceInfos right away without null checks.
        /// </summary>
        public GetImportTbAccountBalanceInfoMultiDataRequest()
        {
            this.Results = new RequestResults();
        }

        public RequestResults Results { get; set; }

        /// <summary>
        /// Each trial balance is given both as a long id and as a TrialBalanceGuid.
        /// </summary>
        public long SourceTrialBalanceIntId { get; set; }

        public long DestinationTrialBalanceIntId { get; set; }

        public TrialBalanceGuid SourceTrialBalanceGuid { get; set; } 

        public TrialBalanceGuid DestinationTrialBalanceGuid { get; set; } 

        public string SourceColumn { get; set; }

        /// <summary>
        /// Both type ids are nullable and may be left unset.
        /// </summary>
        public short? DestinationTrialBalanceTypeId { get; set; }

        public short? SourceTrialBalanceTypeId { get; set; }

        public int DestinationColumnId { get; set; }
    }
}
