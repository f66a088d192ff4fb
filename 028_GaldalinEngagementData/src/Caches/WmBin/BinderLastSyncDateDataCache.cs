/*
 * Caches last-sync-date records by file room guid and binder guid, taking both parts of the key
 * from the model. It adds no index or behaviour beyond the base cache.
 */
using System;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmBin;

public class BinderLastSyncDateDataCache : DataCache<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid), LastSyncDateDataModel>
{
    public BinderLastSyncDateDataCache(Func<IDataQueries<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid), LastSyncDateDataModel>> modelQueriesFactory, bool eagerLoad = false)
        : base(modelQueriesFactory, dm => (dm.FileRoomGuid, dm.BinderGuid), eagerLoad) { }
}
