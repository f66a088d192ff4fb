/*
 * Comparable staff position lookup keyed by a short id, with name and description.
 */
using System;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IPositionEntity : IComparable
    {
        short PositionId { get; }
        string Name { get; }
        string Description { get; }
    }
}
