/*
 * Carries the data for adding one workpaper note; the Required attributes mark which members
 * DataAnnotations validation treats as mandatory.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.WorkpaperNotes
{
    public class WorkpaperNotesAddRequest
    {
        [Required]
        public FileRoomGuid FileRoomGuid { get; set; }

        [Required]
        public BinderGuid BinderGuid { get; set; }

        [Required]
        public WorkpaperNoteGuid WorkpaperNoteGuid { get; set; }

        [Required]
        public WorkpaperGuid WorkpaperGuid { get; set; }
       
        [Required]
        public WorkpaperNoteGuid Response { get; set; }

        /// <summary>
        /// Required on a non-nullable int is always satisfied, zero included.
        /// </summary>
        [Required]
        public int DocNoteType { get; set; }

        [Required]
        public string Subject { get; set; }

        [Required]
        public string Notes { get; set; }
              
        [Required]
        public StaffGuid CreatedByGuid { get; set; }

        [Required]
        public StaffGuid ClearedByGuid { get; set; }

        /// <summary>
        /// Optional; the bulk handler stores Guid.Empty when this is null.
        /// </summary>
        public Guid? Location { get; set; }

        public Guid OriginalNoteGUID { get; set; }
    }
}
