/*
 * Logs an action and its result for the signed-in staff member; the reason is optional.
 */
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.AdminLog
{
    public interface IActivityLogger
    {
        void Log(StaffGuid loggedInUserStaffGuid, string action, string result, string reason = "");
    }
}
