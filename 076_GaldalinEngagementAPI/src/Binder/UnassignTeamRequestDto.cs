/*
 * Identifies a team to unassign from a binder within a file room.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
    public class UnassignTeamRequestDto
    {
        public FileRoomGuid FileRoomId { get; set; }
        public BinderGuid BinderId { get; set; }
        public TeamGuid TeamGuid { get; set; }
    }
}
