/*
 * Team queries on top of the generic entity queries keyed by TeamGuid: fetch a team's data model
 * and its staff-to-team rows.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public interface ITeamEntityQueries : IEntityQueries<ITeamEntity, TeamGuid>
    {
        TeamDataModel GetDataModel(TeamGuid teamGuid);

        List<Staff_TeamDataModel> GetStaff(TeamGuid teamGuid);
    }
}
