/*
 * Carries the same fields as a staff creation request, with a constructor that presets which staff
 * member is updated.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Staff
{
    public class UpdateStaffRequest : CreateStaffRequest
    {
        public UpdateStaffRequest()
        {
        }
        public UpdateStaffRequest(StaffGuid staffGuid)
        {
            StaffGuid = staffGuid;
        }
    }
}
