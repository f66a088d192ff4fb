/*
 * Lists Staff_TeamDataModel assignment rows from either side, by TeamGuid or by StaffGuid, through
 * two GetAll overloads.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffTeamAssignmentDataQueries
{
    List<Staff_TeamDataModel> GetAll(TeamGuid teamGuid);
    List<Staff_TeamDataModel> GetAll(StaffGuid staffguid);
}
