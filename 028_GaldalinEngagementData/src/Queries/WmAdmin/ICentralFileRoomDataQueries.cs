/*
 * Reads CFR models keyed by FileRoomGuid: one by guid, all of them, selected keys, or a page of
 * keys sorted by a SortHint.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface ICentralFileRoomDataQueries : IDataQueries<FileRoomGuid, CFRDataModel>
    {
        CFRDataModel Get(FileRoomGuid fileRoomGuid);
        List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
    }
}
