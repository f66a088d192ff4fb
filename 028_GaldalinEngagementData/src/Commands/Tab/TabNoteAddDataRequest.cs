/*
 * Carries the data for adding a note to a tab: the file room, binder and tab identifiers, a note
 * it may respond to, a type id, subject, body, author, optional location and timestamps.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Tab
{
    public class TabNoteAddDataRequest
    {
        public TabNoteGuid NoteGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public FileRoomGuid FileRoomGuid { get; set; }
        public TabGuid TabGuid { get; set; }
        public TabNoteGuid ResponseToNoteGuid { get; set; }
        public short TabNoteTypeId { get; set; }
        public string Subject { get; set; }
        public string Note { get; set; }
        public DateTime CreatedDate { get; set; }
        public StaffGuid CreatedBy { get; set; }
        public Guid? LocationId { get; set; }
        public DateTime LastChangedDate { get; set; }
    }
}
