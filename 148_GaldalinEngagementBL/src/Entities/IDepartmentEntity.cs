/*
 * Comparable department lookup keyed by a short id, with name and description.
 */
using System;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IDepartmentEntity : IComparable
    {
        short DepartmentId { get; }
        string Name { get; }
        string Description { get; }
    }
}
