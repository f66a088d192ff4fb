/*
 * Reads LFRDataModel rows keyed by FileRoomGuid, with paging by SortHint, plus a Get overload that
 * finds one by a staff key and a machine string.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ILocalFileRoomDataQueries : IDataQueries<FileRoomGuid, LFRDataModel>
{
    LFRDataModel Get(FileRoomGuid fileRoomGuid);
    List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
    LFRDataModel Get(StaffGuid staffGuid, string machine);
}
