/*
 * Holds the values needed to add one workpaper note: mostly identifiers wrapped in distinct guid
 * types, plus a subject, the note text and an integer type code.
 */
using System;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
	public class WorkpaperNoteAddDataRequest
	{
		public FileRoomGuid FileRoomGuid { get; set; }

		public BinderGuid BinderGuid { get; set; }

		public WorkpaperNoteGuid WorkpaperNoteGuid { get; set; }

		public WorkpaperGuid WorkpaperGuid { get; set; }

		public Guid Response { get; set; }

		public int DocNoteType { get; set; }

		public string Subject { get; set; }

		public string Notes { get; set; }

		public StaffGuid CreatedByGuid { get; set; }

		public StaffGuid ClearedByGuid { get; set; }

		/// <summary>
		/// Unlike Response, this is nullable, so a note can be added without a Location.
		/// </summary>
		public Guid? Location { get; set; }
	}
}
