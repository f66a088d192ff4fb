/*
 * Carries one trial balance id into a data call and holds the balance deltas that come back. The
 * constructor builds a Results object, and that object builds an empty Deltas list, so a new
 * request can be enumerated without a null check. Assigning null to Results or Deltas by hand
 * removes that guarantee.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    using System.Collections.Generic;
    using Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables;

    public class ConsolidatedDynaLinkGetBalanceDeltaDataRequest
    {
        private long _trialBalanceId;

        private RequestResults _results;

        public ConsolidatedDynaLinkGetBalanceDeltaDataRequest()
        {
            Results = new RequestResults();
        }

        public long TrialBalanceId
        {
            get
            {
                return _trialBalanceId;
            }

            set
            {
                _trialBalanceId = value;
            }
        }

        public RequestResults Results
        {
            get
            {
                return _results;
            }

            set
            {
                _results = value;
            }
        }

        /// <summary>
        /// Nested holder for the returned rows; each new instance starts with an empty, non-null
        /// Deltas list.
        /// </summary>
        public class RequestResults
        {
            private List<TempConsolidatedBalanceDeltaDataModel> _deltas;

            public RequestResults()
            {
                Deltas = new List<TempConsolidatedBalanceDeltaDataModel>();
            }

            public List<TempConsolidatedBalanceDeltaDataModel> Deltas
            {
                get
                {
                    return _deltas;
                }

                set
                {
                    _deltas = value;
                }
            }
        }
    }
}
