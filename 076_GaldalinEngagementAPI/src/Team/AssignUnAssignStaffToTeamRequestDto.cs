/*
 * Carries a request to assign or unassign a set of staff members for one team. IsAssigned chooses
 * the direction for all listed staff, and the setters store each value as given, with no checks.
 */
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.API.Team
{
    public class AssignUnAssignStaffToTeamRequestDto
    {
        private TeamGuid teamId;
        /// <summary>
        /// The list reference is kept as passed, so no copy is made and no null or duplicate check
        /// is done; later changes by the caller show through here.
        /// </summary>
        private List<StaffGuid> staffIds;
        private bool isAssigned;

        public TeamGuid TeamId
        {
            get
            {
                return teamId;
            }
            set
            {
                teamId = value;
            }
        }

        public List<StaffGuid> StaffIds
        {
            get
            {
                return staffIds;
            }
            set
            {
                staffIds = value;
            }
        }

        public bool IsAssigned
        {
            get
            {
                return isAssigned;
            }
            set
            {
                isAssigned = value;
            }
        }
    }
}
