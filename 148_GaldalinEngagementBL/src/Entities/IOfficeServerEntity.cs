/*
 * An office server identified by OfficeServerGuid, with label, computer name, Main and Offline
 * flags, sync and change dates, and the central file rooms it hosts.
 * ICentralFileRoomEntity.OfficeServer points back to it.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IOfficeServerEntity : IComparable
    {
        OfficeServerGuid OfficeServerGuid { get; }
        string Label { get; }
        string ComputerName { get; }
        string Description { get; }
        bool Main { get; }
        bool Offline { get; }
        DateTime? LastSyncDate { get; }
        DateTime? LastChangedDate { get; }
        bool Deleted { get; }

        List<ICentralFileRoomEntity> CentralFileRooms { get; }
    }
}
