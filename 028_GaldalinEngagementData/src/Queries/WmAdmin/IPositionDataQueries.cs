/*
 * Reads LU_StaffTitleDataModel rows for positions, keyed by short; GetPageKeys pages the keys by
 * SortHint, and Get loads one row for each key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IPositionDataQueries: IDataQueries<short, LU_StaffTitleDataModel>
{
    LU_StaffTitleDataModel Get(short key);
    List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
