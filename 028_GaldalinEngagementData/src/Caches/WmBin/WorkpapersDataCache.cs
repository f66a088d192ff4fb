/*
 * Caches workpaper records keyed by the document's file room, item and document ids. A second
 * index groups them by file room and item id for per-binder listing. The grouping pair is the
 * first two parts of the cache key, both read from model.Doc.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmBin;

public class WorkpapersDataCache : DataCache<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid, WorkpaperGuid WorkpaperGuid), WorkpaperDataModels>
{
    private readonly Dictionary<Tuple<Guid, Guid>, List<WorkpaperDataModels>> _workpapersByFileRoomAndBinder = new Dictionary<Tuple<Guid, Guid>, List<WorkpaperDataModels>>();

    public WorkpapersDataCache(Func<IDataQueries<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid, WorkpaperGuid WorkpaperGuid), WorkpaperDataModels>> modelQueriesFactory, bool eagerLoad = false)
        : base(modelQueriesFactory, dm => (dm.Doc.LfrGuid, dm.Doc.ItemId, dm.Doc.DocumentId), eagerLoad)
    {
    }

    /// <summary>
    /// Both indexes are filled here. The grouped list grows on every call, even when the key is
    /// already cached.
    /// </summary>
    public override void Cache(WorkpaperDataModels model)
    {
        if (!_workpapersByFileRoomAndBinder.ContainsKey(Tuple.Create(model.Doc.LfrGuid, model.Doc.ItemId)))
        {
            _workpapersByFileRoomAndBinder[Tuple.Create(model.Doc.LfrGuid, model.Doc.ItemId)] = new List<WorkpaperDataModels>();
        }
        _workpapersByFileRoomAndBinder[Tuple.Create(model.Doc.LfrGuid, model.Doc.ItemId)].Add(model);
        base.Cache(model);
    }

    /// <summary>
    /// This lookup does not trigger a load. An unknown pair returns a new empty list.
    /// </summary>
    public List<WorkpaperDataModels> GetWorkpapers(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
    {
        if (!_workpapersByFileRoomAndBinder.TryGetValue(Tuple.Create((Guid)fileRoomGuid, (Guid)binderGuid), out var workpapers))
        {
            workpapers = new List<WorkpaperDataModels>();
        }
        return workpapers;
    }

    public override void Clear()
    {
        _workpapersByFileRoomAndBinder.Clear();
        base.Clear();
    }
}
