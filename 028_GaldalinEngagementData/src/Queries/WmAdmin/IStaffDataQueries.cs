/*
 * Reads staff keyed by StaffGuid, by a login string, or by initials together with a staff key, and
 * pages keys by SortHint; GetOldStyleDecryptedPassword returns a string for a staff key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffDataQueries: IDataQueries<StaffGuid, StaffDataModel>
{
    StaffDataModel Get(StaffGuid staffGuid);
    string GetOldStyleDecryptedPassword(StaffGuid staffGuid);
    StaffDataModel GetByLogin(string login);
    List<StaffDataModel> GetOthersByInitials(StaffGuid staffId, string initials);
    List<StaffGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
