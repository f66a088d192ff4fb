/*
 * Reads LU_CustomBinderStatus models keyed by short, plus pages of keys sorted by a SortHint, but
 * has no single-key Get.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface ICustomBinderStatusDataQueries : IDataQueries<short, LU_CustomBinderStatusDataModel>
    {
        List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
    }
}
