/*
 * A file room tied to one staff member. It carries Local, Disabled, Default, Shared and Deleted
 * flags, two version strings and the clients it holds.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities
{
    public interface ILocalFileRoomEntity : IFileRoomEntity
    {
        IStaffEntity Staff { get; }
        bool Local { get; }
        bool Disabled { get; }
        bool Default { get; }
        bool Shared { get; }
        DateTime? LastChangedDate { get; }
        bool Deleted { get; }
        string WmVersion { get; }
        string KcVersion { get; }

        List<IClientEntity> Clients { get; }
    }
}
