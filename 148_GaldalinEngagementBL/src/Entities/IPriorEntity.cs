/*
 * Prior-period record for a binder: year-end date, period sequence, current period number and the
 * period's start and end dates. BinderId is typed as BinderGuid.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IPriorEntity
    {
        DateTime YearEndDate { get; }
        BinderGuid BinderId { get; }
        PeriodSequence PeriodSequence { get; }
        int CurrentPeriod { get; }
        DateTime BeginningDate { get; }
        DateTime EndingDate { get; }
    }
}
