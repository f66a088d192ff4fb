/*
 * Span between two coordinates. Length counts both ends by zero-based Index, so Start 3 and End 5
 * give 3.
 */
using System;
using Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common
{
    public class CoordinateBlock
    {
        public Coordinate End;
        public Coordinate Start;

        public int Length
        {
            get { return End.Index - Start.Index + 1; }
        }

        public override string ToString()
        {
            return string.Format("Start: {0}, End: {1}", Start, End);
        }
    }
}
