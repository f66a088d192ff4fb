/*
 * Extends the keyed cache with a second index that groups each cached record under its binder
 * guid, so all records for one binder can be listed. Every model goes through the Cache override,
 * whether it arrives by bulk load or is added directly, which keeps the index and the base
 * dictionary in step. Clear empties both.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmAdmin;

public class BinderStaffAlternateRightsGroupDataCache : DataCache<(BinderGuid BinderGuid, StaffGuid StaffGuid), Binder_Staff_AltRightsGroupDataModel>
{
    private readonly Dictionary<Guid, List<Binder_Staff_AltRightsGroupDataModel>> _binderStaffAltRightsGroupByBinderGuid = new Dictionary<Guid, List<Binder_Staff_AltRightsGroupDataModel>>();

    public BinderStaffAlternateRightsGroupDataCache(Func<IDataQueries<(BinderGuid BinderGuid, StaffGuid StaffGuid), Binder_Staff_AltRightsGroupDataModel>> modelQueriesFactory, bool eagerLoad = false)
        : base(modelQueriesFactory, dm => (dm.Bid, dm.StaffGuid), eagerLoad)
    {
    }

    /// <summary>
    /// The list grows on every call. Caching a model whose (binder, staff) key is already present
    /// therefore adds a second list entry, while the base dictionary keeps only one.
    /// </summary>
    public override void Cache(Binder_Staff_AltRightsGroupDataModel model)
    {
        if (!_binderStaffAltRightsGroupByBinderGuid.ContainsKey(model.Bid))
        {
            _binderStaffAltRightsGroupByBinderGuid[model.Bid] = new List<Binder_Staff_AltRightsGroupDataModel>();
        }
        _binderStaffAltRightsGroupByBinderGuid[model.Bid].Add(model);
        base.Cache(model);
    }

    /// <summary>
    /// This does not trigger a load, so it sees only what has been cached so far. An unknown binder
    /// yields a new empty list rather than null.
    /// </summary>
    public List<Binder_Staff_AltRightsGroupDataModel> GetBinderStaffAlternateRightsGroup(BinderGuid binderGuid)
    {
        if (!_binderStaffAltRightsGroupByBinderGuid.TryGetValue(binderGuid, out var binderStaff))
        {
            binderStaff = new List<Binder_Staff_AltRightsGroupDataModel>();
        }
        return binderStaff;
    }

    public override void Clear()
    {
        _binderStaffAltRightsGroupByBinderGuid.Clear();
        base.Clear();
    }
}
