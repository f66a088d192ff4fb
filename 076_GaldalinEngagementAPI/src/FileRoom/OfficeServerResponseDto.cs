/*
 * Describes an office server by an optional GUID, computer name, description, two flags and its
 * central file rooms; it displays as its computer name.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.API.FileRoom {
    public class OfficeServerResponseDto {
        /// <summary>
        /// Nullable, so a server can be carried without any GUID.
        /// </summary>
        public Guid? OfficeServerGuid { get; set; }
        public String ComputerName { get; set; }
        public String Description { get; set; }


        public Boolean Main { get; set; }

        public Boolean Offline { get; set; }
        /// <summary>
        /// Nothing initialises this list, so it stays null until assigned; callers should check
        /// before iterating.
        /// </summary>
        public List<FileRoom.CentralFileRoomResponseDto> CentralFileRooms { get; set; }

        public override string ToString() => ComputerName;
    }
}
