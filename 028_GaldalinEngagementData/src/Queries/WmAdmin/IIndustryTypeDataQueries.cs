/*
 * Reads industry type rows keyed by short; GetPageKeys gives a SortHint-ordered page of keys, and
 * Get loads the model for one key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IIndustryTypeDataQueries: IDataQueries<short, LU_IndustryTypeDataModel>
{
    LU_IndustryTypeDataModel Get(short key);
    List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
