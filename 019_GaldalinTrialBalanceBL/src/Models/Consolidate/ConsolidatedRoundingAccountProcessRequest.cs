/*
 * Carries the inputs for processing the rounding account of a consolidated trial balance: binder,
 * document, rounding option and number of prior periods.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedRoundingAccountProcessRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }
        public ConsolidationRoundingOptions RoundTo { get; set; }
        public short NumberOfPriorPeriods { get; set; }
    }
}
