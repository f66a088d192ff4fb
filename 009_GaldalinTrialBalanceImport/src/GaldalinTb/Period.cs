/*
 * Locates one period of an engagement. From an absolute period index it derives the year, the
 * period number within that year and a display tag, then picks the matching period and year
 * elements from the XML document. The stored index is made relative to the current period. The
 * Single lookups mean the document must hold exactly one matching element of each kind, or the
 * constructor throws.
 */
using System.Diagnostics;
using System.Linq;

using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.GaldalinTbXml;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
    public class Period
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PeriodTypeInfo _periodTypeInfo;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _engagementPeriodIndex;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private PeriodElement _periodElement;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private Year _year;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int _periodWithinYear;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string _periodTag;

        public Period(PeriodTypeInfo periodTypeInfo, int engagementPeriodIndex, int currentPeriodIndex,
            IGaldalinTbXmlDocument galdalinTbXml)
        {
            PeriodTypeInfo = periodTypeInfo;
            // Stored relative to the current period: index 14 with current index 12 gives 2. The
            // year math below still uses the absolute index.
            EngagementPeriodIndex = engagementPeriodIndex - currentPeriodIndex;

            int yearIndex = engagementPeriodIndex / periodTypeInfo.PeriodsPerYear;

            // Periods count down within a year. With 12 periods per year, index 14 gives year 1
            // and remainder 12 - 2 = 10, index 12 gives 12, and index 23 gives 1.
            int remainder = periodTypeInfo.PeriodsPerYear - (engagementPeriodIndex % periodTypeInfo.PeriodsPerYear);

            PeriodWithinYear = remainder <= 0 ? PeriodTypeInfo.PeriodsPerYear : remainder;

            // Annual periods use the bare prefix, and other period types append the number, e.g.
            // the prefix followed by 10.
            PeriodTag = periodTypeInfo.PeriodType == Infrastructure.Enums.PeriodType.Annual ? periodTypeInfo.Prefix : $"{periodTypeInfo.Prefix}{PeriodWithinYear}";

            PeriodElement = galdalinTbXml.Periods.Single(p =>
                p.PeriodTypeInfo.PeriodType == periodTypeInfo.PeriodType && p.YearIndex == yearIndex &&
                p.PeriodWithinYear == PeriodWithinYear);

            Year = galdalinTbXml.Years.Single(y => y.YearIndex == yearIndex);
        }

        public PeriodTypeInfo PeriodTypeInfo
        {
            get => _periodTypeInfo;
            private set => _periodTypeInfo = value;
        }

        public int EngagementPeriodIndex
        {
            get => _engagementPeriodIndex;
            set => _engagementPeriodIndex = value;
        }

        public PeriodElement PeriodElement
        {
            get => _periodElement;
            private set => _periodElement = value;
        }

        public Year Year
        {
            get => _year;
            private set => _year = value;
        }

        public int PeriodWithinYear
        {
            get => _periodWithinYear;
            private set => _periodWithinYear = value;
        }

        public string PeriodTag
        {
            get => _periodTag;
            private set => _periodTag = value;
        }
    }
}
