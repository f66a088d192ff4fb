/*
 * Carries a bulk request to assign or unassign a list of staff to one team, with IsAssigned
 * choosing which.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.Binder.CustomAttributes;
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.Staff.TeamAssignment
{
    public class AssignUnAssignTeamsStaffRequest
    {
        [RequiredValidStaff]
        public List<StaffGuid> StaffGuids { get; set; }
        public StaffGuid LoggedInStaffGuid { get; set; }
        public TeamGuid TeamId { get; set; }
        public bool IsAssigned { get; set; }
        public bool LogActivity { get; set; }

        /// <summary>
        /// Activity logging is on unless the caller turns it off.
        /// </summary>
        public AssignUnAssignTeamsStaffRequest()
        {
            LogActivity = true;
        }
    }
}
