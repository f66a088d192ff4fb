/*
 * Reads staff to rights group assignments keyed by a StaffGuid and short RightsGroupId pair; the
 * two GetAll overloads list them by either half of that key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffRightsGroupAssignmentDataQueries: IDataQueries<(StaffGuid StaffGuid, short RightsGroupId), Staff_RightsGroupDataModel>
{
    List<Staff_RightsGroupDataModel> GetAll(short staffRightsGroupId);
    List<Staff_RightsGroupDataModel> GetAll(StaffGuid staffGuid);
}
