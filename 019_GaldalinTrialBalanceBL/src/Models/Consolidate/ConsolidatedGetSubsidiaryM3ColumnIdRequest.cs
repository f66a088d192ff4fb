/*
 * Carries the lookup of the M3 booked balance column in a subsidiary trial balance. The caller
 * sets BinderGuid and TrialBalanceDocId, and the handler writes the column id into Results. The
 * constructor creates Results up front so the handler can write into it directly.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGetSubsidiaryM3ColumnIdRequest
    {
        private BinderGuid _binderGuid;
        private AlternateWorkpaperGuid _trialBalanceDocId;
        private RequestResults _results;

        public ConsolidatedGetSubsidiaryM3ColumnIdRequest()
        {
            Results = new RequestResults();
        }

        public BinderGuid BinderGuid
        {
            get
            {
                return _binderGuid;
            }
            set
            {
                _binderGuid = value;
            }
        }

        public AlternateWorkpaperGuid TrialBalanceDocId
        {
            get
            {
                return _trialBalanceDocId;
            }
            set
            {
                _trialBalanceDocId = value;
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
            /// The handler sets this to 0 when the trial balance isn't found and to -1 when no
            /// column can be determined. Otherwise it holds 18 for ESTB trial balances or the id
            /// read from column 9's formula.
            /// </summary>
            private short _m3BookedBalanceColumnId;

            public short M3BookedBalanceColumnId
            {
                get
                {
                    return _m3BookedBalanceColumnId;
                }
                set
                {
                    _m3BookedBalanceColumnId = value;
                }
            }
        }
    }
}
