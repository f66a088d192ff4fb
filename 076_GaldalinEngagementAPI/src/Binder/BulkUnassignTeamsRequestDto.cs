/*
 * Holds one file room identifier and a list of tuples, each pairing a binder with a team
 * identifier.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.API.Binder
{
	public class BulkUnassignTeamsRequestDto
	{
		public FileRoomGuid FileRoomId { get; set; }

		public List<(BinderGuid BinderId, TeamGuid TeamGuid)> BinderTeam { get; set; }
	}
}
