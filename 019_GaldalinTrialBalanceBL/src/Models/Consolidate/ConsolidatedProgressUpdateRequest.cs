/*
 * Carries a consolidation progress value in a public integer field.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedProgressUpdateRequest
    {
        public int Percent;
    }
}
