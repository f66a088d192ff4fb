/*
 * Holds one file room identifier with separate binder and team lists, both null unless assigned.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.API.Binder
{
	public class BulkAssignTeamsRequestDto
	{
		public FileRoomGuid FileRoomId { get; set; }

		public List<BinderGuid> BinderIds { get; set; }

		public List<TeamGuid> TeamGuids { get; set; }
	}
}
