/*
 * Carries the inputs for making sure a consolidated trial balance has a ROUND mapping: its binder
 * and document, the group and account to map, and whether a subsidiary already has a rounding
 * account.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedMappedAccountEnsureRoundAccountExistsRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public int RoundGroupId { get; set; }
        public int RoundAccountId { get; set; }
        public bool SubsidiaryHasRoundingAccount { get; set; }
    }
}
