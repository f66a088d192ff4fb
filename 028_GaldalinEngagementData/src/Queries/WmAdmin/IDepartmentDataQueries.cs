/*
 * Reads department rows keyed by short: GetPageKeys yields one page of keys ordered by the
 * SortHint, and Get loads the model for each key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IDepartmentDataQueries: IDataQueries<short, LU_DepartmentDataModel>
{
    LU_DepartmentDataModel Get(short key);
    List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
