/*
 * Marks the first and last coordinate of a contiguous run; when the run has only one coordinate,
 * Start and End are the same object.
 */
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    [DebugLog]
    public class CoordinateBlock
    {
        public Coordinate End;
        public Coordinate Start;

        public override string ToString()
        {
            return string.Format("Start: {0}, End: {1}", Start, End);
        }
    }
}
