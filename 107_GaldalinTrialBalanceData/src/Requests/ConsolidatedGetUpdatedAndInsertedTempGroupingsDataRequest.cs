/*
 * Takes the same shape as the balance delta request: a trial balance id goes in, and a list of
 * grouping union rows is held in Results. The outer constructor creates Results, whose constructor
 * creates an empty Unions list. A fresh request therefore never shows null there unless a caller
 * assigns null.
 */
namespace Galdalin.TrialBalance.Data.Requests
{
    using System.Collections.Generic;
    using Galdalin.TrialBalance.Data.DataModels.TbBin.TempTables;

    public class ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequest
    {
        private long _trialBalanceId;

        private RequestResults _results;

        public ConsolidatedGetUpdatedAndInsertedTempGroupingsDataRequest()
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

        public class RequestResults
        {
            /// <summary>
            /// This backing list is set by the RequestResults constructor, so a new instance
            /// reports an empty list rather than null.
            /// </summary>
            private List<TempConsolidatedGroupingInsertDeleteUnionDataModel> _unions;

            public RequestResults()
            {
                Unions = new List<TempConsolidatedGroupingInsertDeleteUnionDataModel>();
            }

            public List<TempConsolidatedGroupingInsertDeleteUnionDataModel> Unions
            {
                get
                {
                    return _unions;
                }

                set
                {
                    _unions = value;
                }
            }
        }
    }
}
