/*
 * Carries a file room's GUID, computer name and display name.
 */
using System;

namespace Galdalin.Engagement.API.FileRoom
{
    public class CentralFileRoomResponseDto
    {
        public Guid FileRoomGuid { get; set; }
        public String ComputerName { get; set; }
        public String Name { get; set; }

        public override string ToString()
        {
            // A null part becomes empty text, so a null ComputerName gives " - Name".
            return ComputerName + " - " + Name;
        }
    }
}
