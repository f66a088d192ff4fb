/*
 * Caches tab records keyed by file room, binder and tab, and keeps a second index of tabs grouped
 * by file room and binder so GetTabs can list one binder's tabs. The Cache override feeds both
 * structures, and Clear empties both.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmBin;

public class TabsDataCache : DataCache<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid, TabGuid TabGuid), TabDataModel>
{
    private readonly Dictionary<Tuple<Guid, Guid>, List<TabDataModel>> _tabsByFileRoomAndBinder = new Dictionary<Tuple<Guid, Guid>, List<TabDataModel>>();

    public TabsDataCache(Func<IDataQueries<(FileRoomGuid FileRoomGuid, BinderGuid BinderGuid, TabGuid TabGuid), TabDataModel>> modelQueriesFactory, bool eagerLoad = false)
        : base(modelQueriesFactory, dm => (dm.LfrGuid, dm.BID, dm._Tab), eagerLoad)
    {
    }

    public override void Cache(TabDataModel model)
    {
        if (!_tabsByFileRoomAndBinder.ContainsKey(Tuple.Create(model.LfrGuid, model.BID)))
        {
            _tabsByFileRoomAndBinder[Tuple.Create(model.LfrGuid, model.BID)] = new List<TabDataModel>();
        }
        _tabsByFileRoomAndBinder[Tuple.Create(model.LfrGuid, model.BID)].Add(model);
        base.Cache(model);
    }

    /// <summary>
    /// The typed guids are cast to Guid so the lookup tuple has the same Tuple&lt;Guid, Guid&gt;
    /// type as the keys built in Cache. A missing pair gives a fresh empty list, and no load is
    /// triggered.
    /// </summary>
    public List<TabDataModel> GetTabs(FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
    {
        if (!_tabsByFileRoomAndBinder.TryGetValue(Tuple.Create((Guid)fileRoomGuid, (Guid)binderGuid), out var tabs))
        {
            tabs = new List<TabDataModel>();
        }
        return tabs;
    }

    public override void Clear()
    {
        _tabsByFileRoomAndBinder.Clear();
        base.Clear();
    }
}
