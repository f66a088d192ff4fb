/*
 * Binder status lookup pairing a short id with the BinderStatus enum, a display name and a Hidden
 * flag.
 */
using System;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IBinderStatusEntity : IComparable
    {
        short BinderStatusId { get; }
        BinderStatus Status { get; }
        string Name { get; }
        bool Hidden { get; }
        DateTime LastChangedDate { get; }
    }
}
