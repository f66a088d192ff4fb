/*
 * Holds an integer minimum and maximum as two settable properties.
 */
namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class MinMax
    {
        public int Min { get; set; }
        public int Max { get; set; }
    }
}
