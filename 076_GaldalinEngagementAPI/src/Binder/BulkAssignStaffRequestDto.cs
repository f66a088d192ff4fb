/*
 * Holds one file room identifier with separate binder and staff lists, both null unless assigned.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.API.Binder
{
	public class BulkAssignStaffRequestDto
	{
		public FileRoomGuid FileRoomId { get; set; }

		public List<BinderGuid> BinderIds { get; set; }

		public List<StaffGuid> StaffGuids { get; set; }
	}
}
