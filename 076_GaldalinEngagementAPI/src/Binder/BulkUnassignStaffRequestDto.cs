/*
 * Holds one file room identifier and a list of tuples, each pairing a binder with a staff
 * identifier.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.API.Binder
{
	public class BulkUnassignStaffRequestDto
	{
		public FileRoomGuid FileRoomId { get; set; }

		public List<(BinderGuid BinderId, StaffGuid StaffGuid)> BinderStaff { get; set; }
	}
}
