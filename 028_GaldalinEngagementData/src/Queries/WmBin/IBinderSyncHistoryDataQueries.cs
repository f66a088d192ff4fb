/*
 * Returns the SyncHistDataModel list for one binder, found by its file room and binder keys.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmBin;

public interface IBinderSyncHistoryDataQueries
{
    List<SyncHistDataModel> GetAll(FileRoomGuid fileRoomGuid, BinderGuid binderGuid);
}
