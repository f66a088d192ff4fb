/*
 * Shared base of central and local file rooms: a comparable identity by FileRoomGuid, plus a
 * workpaper path and a computer name.
 */
using System;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public interface IFileRoomEntity : IComparable
    {
        FileRoomGuid FileRoomGuid { get; }
        string WorkpaperPath { get; }
        string ComputerName { get; }
    }
}
