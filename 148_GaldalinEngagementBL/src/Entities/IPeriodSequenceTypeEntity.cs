/*
 * Period sequence lookup giving the months in each period; GetNextPeriod maps a current period
 * number to the one that follows it.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IPeriodSequenceTypeEntity : IComparable
    {
        PeriodSequence Sequence { get; }
        string Name { get; }
        int MonthsInPeriod { get; }

        int GetNextPeriod(int currentPeriod);
    }
}
