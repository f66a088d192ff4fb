using System.Collections.Generic;
using Galdalin.Engagement.API.Staff;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Team
{
    /// <summary>
    /// Contract for teams, keyed by TeamGuid, and for their staff assignments. Assignment changes
    /// go through one combined request, so a single call can both add and remove staff.
    /// </summary>
    public interface ITeamApi
    {
        /// <summary>
        /// Returns list of all team.
        /// </summary>
        /// <param name="apiContext"></param>
        /// <returns></returns>
        List<TeamResponseDto> GetAll(IApiContext apiContext);

        /// <summary>
        /// Returns team by team guid.
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        TeamResponseDto Get(IApiContext apiContext, TeamGuid request);

        /// <summary>
        /// Returns one page of teams for the given page number and page size. Numbering base and
        /// range checks belong to the implementation.
        /// </summary>
        List<TeamResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize);

        /// <summary>
        /// Assign / Unssign staff to team
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="request"></param>
        void AssignUnAssignStaffToTeam(IApiContext apiContext, AssignUnAssignStaffToTeamRequestDto request);

        /// <summary>
        /// Returns the assigned staffs of a given team
        /// </summary>
        /// <param name="apiContext"></param>
        /// <param name="teamGuid"></param>
        /// <returns></returns>
        List<StaffResponseDto> GetAssignedTeamStaff(IApiContext apiContext, TeamGuid teamGuid);
    }
}
