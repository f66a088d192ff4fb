/*
 * Holds one file room, binder and team identifier together as a mutable data object.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
	public class AssignTeamRequestDto
    {
        public FileRoomGuid FileRoomId { get; set; }

        public BinderGuid BinderId { get; set; }

        public TeamGuid TeamGuid { get; set; }
    }
}
