/*
 * Carries binder and consolidated workpaper ids to a handler and brings its answers back in
 * Results, created up front so the handler can set flags directly.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedDynaLinkSetupRequest
    {
        private BinderGuid _binderGuid;
        private AlternateWorkpaperGuid _consolidatedDocId;

        public BinderGuid BinderGuid
        {
            get { return _binderGuid; }
            set { _binderGuid = value; }
        }

        public AlternateWorkpaperGuid ConsolidatedDocId
        {
            get { return _consolidatedDocId; }
            set { _consolidatedDocId = value; }
        }

        public RequestResults Results { get; private set; }

        public class RequestResults
        {
            public bool IsDynalink { get; set; }

            /// <summary>
            /// Starts true in the handler; cleared only when the Canada or US eligibility check
            /// answers no.
            /// </summary>
            public bool AggreeableToContinue { get; set; }

            public bool IsCanada { get; set; }
        }

        public ConsolidatedDynaLinkSetupRequest()
        {
            Results = new RequestResults();
        }
    }
}
