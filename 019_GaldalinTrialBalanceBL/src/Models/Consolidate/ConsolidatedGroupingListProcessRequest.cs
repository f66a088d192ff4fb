/*
 * Names the binder, the consolidated document and the subsidiary whose grouping list the
 * consolidated list takes over.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingListProcessRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public SubsidiaryRequestModel OverridingSubsidiary { get; set; }
    }
}
