/*
 * Declares file-room lookups for local file rooms (all of them, for a staff member, by page, or
 * one by staff and machine name), central file rooms and office servers.
 */
using System;
using System.Collections.Generic;

using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.FileRoom
{
    public interface IFileRoomApi
    {
        List<LocalFileRoomResponseDto> GetAllLocalFileRooms(IApiContext apiContext);

        /// <summary>
        /// Staff identity here is a plain Guid, not the StaffGuid type that IApiContext exposes.
        /// </summary>
        List<LocalFileRoomResponseDto> GetLocalFileRooms(IApiContext apiContext, Guid staffId);

        List<CentralFileRoomResponseDto> GetAllCentralFileRooms(IApiContext apiContext);

        List<OfficeServerResponseDto> GetAllOfficeServers(IApiContext apiContext);

        OfficeServerResponseDto GetOfficeServer(IApiContext apiContext, OfficeServerGuid officeServerGuid);

        List<LocalFileRoomResponseDto> GetPageLocalFileRooms(IApiContext apiContext, int pageNumber, int pageSize);

        List<CentralFileRoomResponseDto> GetPageCentralFileRooms(IApiContext apiContext, int pageNumber, int pageSize);

        LocalFileRoomResponseDto GetLocalFileRoom(IApiContext apiContext, Guid staffGuid, string machineName);
    }
}
