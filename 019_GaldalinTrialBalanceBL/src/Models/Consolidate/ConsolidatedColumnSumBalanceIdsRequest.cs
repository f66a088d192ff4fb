/*
 * Carries a request for two column ids of a consolidated trial balance: one for the
 * preconsolidated column and one for the consolidated column. The caller sets the binder and
 * consolidated document ids, and a handler fills in the results. The constructor creates Results,
 * but its public setter lets a caller replace it or set it to null.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedColumnSumBalanceIdsRequest
    {
        private BinderGuid _binderGuid;
        private AlternateWorkpaperGuid _consolidatedDocId;
        private RequestResults _results;

        public ConsolidatedColumnSumBalanceIdsRequest()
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

        public AlternateWorkpaperGuid ConsolidatedDocId
        {
            get
            {
                return _consolidatedDocId;
            }
            set
            {
                _consolidatedDocId = value;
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
            /// Both ids are shorts that start at 0, so these fields alone can't tell an unset id
            /// from a column id of 0.
            /// </summary>
            private short _preconsolidatedColumnId;
            private short _consolidatatedColumnId;

            public short PreconsolidatedColumnId
            {
                get
                {
                    return _preconsolidatedColumnId;
                }
                set
                {
                    _preconsolidatedColumnId = value;
                }
            }

            /// <summary>
            /// This is the public member name that callers bind to, so renaming it changes the
            /// class's contract.
            /// </summary>
            public short ConsolidatatedColumnId
            {
                get
                {
                    return _consolidatatedColumnId;
                }
                set
                {
                    _consolidatatedColumnId = value;
                }
            }
        }
    }
}
