/*
 * Holds one file room, binder and staff identifier together as a mutable data object.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Binder
{
	public class AssignStaffRequestDto
    {
        public FileRoomGuid FileRoomId { get; set; }

        public BinderGuid BinderId { get; set; }

        public StaffGuid StaffGuid { get; set; }
    }
}
