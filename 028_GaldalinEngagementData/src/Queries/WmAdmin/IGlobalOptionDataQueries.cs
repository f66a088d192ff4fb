/*
 * Reads global options keyed by GlobalOptionIds values rather than by a Guid or a number;
 * GetPageKeys pages those keys by SortHint, and Get fetches one option for each key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IGlobalOptionDataQueries: IDataQueries<GlobalOptionIds, GlobalOptionDataModel>
{
    GlobalOptionDataModel Get(GlobalOptionIds key);
    List<GlobalOptionIds> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
