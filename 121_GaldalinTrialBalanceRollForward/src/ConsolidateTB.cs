/*
 * Holds two integer values as settable properties; the class has no logic of its own.
 */
namespace Galdalin.TrialBalance.RollForward
{
    public class ConsolidateTB
    {
        public int ReferencedMappingIntID { get; set; }
        public int PriorPeriodNo { get; set; }
        public ConsolidateTB()
        {

        }
    }
}
