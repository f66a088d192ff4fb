/*
 * Reads entity type rows keyed by short; GetPageKeys returns one sorted page of keys, which Get
 * turns into single models.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IEntityTypeDataQueries: IDataQueries<short, LU_EntityTypeDataModel>
{
    LU_EntityTypeDataModel Get(short key);
    List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
