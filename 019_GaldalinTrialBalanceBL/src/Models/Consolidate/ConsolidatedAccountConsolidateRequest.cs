/*
 * Carries the settings for consolidating a binder's consolidated trial balance: which binder and
 * document, rounding, re-consolidation, prior-period count and consolidation level. It also holds
 * a Results object that is created in the constructor. Code processing the request can record
 * outcomes there for the caller to read back.
 */
#nullable enable
using Autofac;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedAccountConsolidateRequest
    {
        public ConsolidatedAccountConsolidateRequest()
        {
            // Results is created here, so readers of the flag find a non-null holder unless the
            // property is later set to null.
            this.Results = new RequestResults();
        }

        public class RequestResults
        {
            public bool AtLeastOneSubsidiaryHasTheRoundAccount { get; set; }
        }

        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid? ConsolidatedDocId { get; set; }
        public ConsolidationRoundingOptions RoundingTo { get; set; }
        public bool IsReconsolidate { get; set; }
        public short NumberOfPriorPeriods { get; set; }
        public ConsolidationLevels ConsolidationLevel { get; set; }
        public RequestResults Results { get; set; }
    }
}
