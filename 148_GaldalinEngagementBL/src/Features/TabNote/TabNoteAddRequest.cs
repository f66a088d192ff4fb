/*
 * Holds the input for adding a note to a tab of a binder in a file room. The handler checks the
 * [Required] attributes with the DataAnnotations validator before anything else, then copies most
 * values into a data-layer add request.
 */
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.ComponentModel.DataAnnotations;

namespace Galdalin.Engagement.BL.Features.TabNote
{
    public class TabNoteAddRequest
    {
        [Required]
        public TabNoteGuid NoteGuid { get; set; }
        [Required]
        public BinderGuid BinderGuid { get; set; }
        [Required]
        public FileRoomGuid FileRoomGuid { get; set; }
        [Required]
        public TabGuid TabGuid { get; set; }
        public TabNoteGuid ResponseToNoteGuid { get; set; }
        /// <summary>
        /// On this non-nullable short, [Required] accepts any value, including 0.
        /// </summary>
        [Required]
        public short TabNoteTypeId { get; set; }
        [Required]
        public string Subject { get; set; }
        public string Note { get; set; }
        [Required]
        public DateTime CreatedDate { get; set; }
        [Required]
        public IStaffEntity CreatedBy { get; set; }
        public Guid? LocationId { get; set; }
        public StaffGuid RequestCreatedBy { get; set; }
        /// <summary>
        /// This defaults to true, but the handler rejects true, so callers must set it to false
        /// explicitly.
        /// </summary>
        public bool LockBinder { get; set; } = true;
    }
}
