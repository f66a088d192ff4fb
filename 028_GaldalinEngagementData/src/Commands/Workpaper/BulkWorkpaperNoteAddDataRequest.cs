/*
 * Groups several workpaper note add requests into one object through a single list.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Commands.Workpaper
{
	public class BulkWorkpaperNoteAddDataRequest
	{
		public List<WorkpaperNoteAddDataRequest> WorkpaperNotesDataList { get; set; }
	}
}
