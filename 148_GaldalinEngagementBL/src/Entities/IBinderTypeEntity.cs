/*
 * Binder type lookup carrying a DCD period in days and a retention period in years, each paired
 * with a PeriodStartType naming the date it counts from.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IBinderTypeEntity : IComparable
    {
        short BinderTypeId { get; }
        string Name { get; }
        short DCDPeriodDays { get; }
        short RetentionPeriodYears { get; }
        PeriodStartType DCDPeriodStartDateTypeID { get; }
        PeriodStartType RetentionPeriodStartDateTypeID { get; }
    }
}
