/*
 * Carries consolidation settings: import level, rounding text, prior period count and a
 * reconsolidate flag.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidationOptionsModel
    {
        public int ImportLevel { get; set; }
        public string Rounding { get; set; }
        public int NumberOfPriorPeriods {get;set;}
        public bool IsReconsolidate { get; set; }
    }
}
