/*
 * Reads firms keyed by FileRoomGuid; GetPageKeys returns a page of those keys in SortHint order,
 * and Get loads one firm for each key.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface IFirmDataQueries: IDataQueries<FileRoomGuid, FirmDataModel>
{
    FirmDataModel Get(FileRoomGuid key);
    List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint);
}
