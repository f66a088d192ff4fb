/*
 * Reads CFRServerDataModel rows keyed by OfficeServerGuid; GetPageKeys returns a SortHint-ordered
 * page of keys, and each key can be loaded through Get.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IOfficeServerDataQueries: IDataQueries<OfficeServerGuid, CFRServerDataModel>
{
    CFRServerDataModel Get(OfficeServerGuid officeServerGuid);
    List<OfficeServerGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
