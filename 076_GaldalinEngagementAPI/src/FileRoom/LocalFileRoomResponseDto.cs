/*
 * Describes a local file room by its GUID, computer and staff name, shown as "computer (staff)".
 */
using System;

namespace Galdalin.Engagement.API.FileRoom {
    public class LocalFileRoomResponseDto {

        public Guid FileRoomGuid { get; set; }
        public String ComputerName { get; set; }
        public String StaffName { get; set; }

        /// <summary>
        /// A null StaffName gives an empty string here, so the result reads "PC01 ()" rather than
        /// failing.
        /// </summary>
        public override string ToString() => ComputerName + " (" + StaffName?.Trim() + ")";

    }
}
