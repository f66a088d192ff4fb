/*
 * Reads LU_BinderType lookup models keyed by short, with a single-key Get and pages of keys sorted
 * by a SortHint.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinderTypeDataQueries : IDataQueries<short, LU_BinderTypeDataModel>
    {
        LU_BinderTypeDataModel Get(short key);
        List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
    }
}
