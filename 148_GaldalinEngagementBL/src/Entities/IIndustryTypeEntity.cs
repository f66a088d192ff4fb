/*
 * Comparable industry type lookup keyed by a short id, as returned by IClientEntity.IndustryType.
 */
using System;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IIndustryTypeEntity : IComparable
    {
        short IndustryTypeId { get; }
        string Name { get; }
        string Description { get; }
    }
}
