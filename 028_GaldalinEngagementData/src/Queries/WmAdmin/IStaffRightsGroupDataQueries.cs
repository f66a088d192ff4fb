/*
 * Reads LU_RightsGroupDataModel rows keyed by a short rights group id; GetPageKeys pages those ids
 * by SortHint, and Get loads one row.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IStaffRightsGroupDataQueries : IDataQueries<short, LU_RightsGroupDataModel>
{
    LU_RightsGroupDataModel Get(short rightsGroupid);
    List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
