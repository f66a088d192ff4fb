/*
 * Holds one workpaper's ids, tab, file path, status flags, checkout holder and linked ids as plain
 * settable properties, and gives a display string made from its index and name.
 */
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Workpaper
{
    public class WorkpaperResponseDto
    {
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public TabGuid TabGuid { get; set; }
        public string Index { get; set; }
        public string Name { get; set; }
        public WorkpaperType WorkpaperType { get; set; }
        public string FilePath { get; set; }
        public bool IsTrash { get; set; }
        public bool IsConflict { get; set; }
        /// <summary>
        /// Set on its own; nothing here derives it from IsTrash or IsConflict.
        /// </summary>
        public bool IsInTrashOrConflict { get; set; }
        public bool IsLocked { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsPublished { get; set; }
        public StaffGuid CheckedOutBy { get; set; }
        public FileRoomGuid CheckedOutByFileRoom { get; set; }
        public AlternateWorkpaperGuid AlternateWorkpaperId { get; set; }
        public TrialBalanceGuid TrialBalanceId { get; set; }
        public bool IsEmptiedFromTrash { get; set; }
        public System.DateTime? ModifiedDate { get; set; }
        public RollForward RollForward { get; set; }
        public string ReplaceFileWith { get; set; }

        public override string ToString()
        {
            // Null parts join as empty text, and Trim drops the joining space when one part is
            // missing: Index null and Name "Cash" gives " Cash", which becomes "Cash".
            return (Index + " " + Name).Trim();
        }
    }
}
