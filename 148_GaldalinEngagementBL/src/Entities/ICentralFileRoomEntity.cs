/*
 * A file room hosted on an office server. It adds a name, description, Offline and Deleted flags
 * and its client list to the base IFileRoomEntity identity and paths.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface ICentralFileRoomEntity : IFileRoomEntity
    {
        IOfficeServerEntity OfficeServer { get; }
        string Name { get; }
        string Description { get; }
        bool Offline { get; }
        DateTime? LastChangedDate { get; }
        bool Deleted { get; }

        List<IClientEntity> Clients { get; }

        void Reset();
    }
}
