/*
 * Holds models in a dictionary keyed by a value taken from each model, and fills it from a query
 * object built on demand by the supplied factory. GetAll always triggers a one-time load, while
 * Get triggers it only when eager loading is on. Clear resets both the dictionary and the loaded
 * flag, so the next load queries again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.Queries;

namespace Galdalin.Engagement.Data.Caches;

public class DataCache<TModelKey, TModel> : IDataCache<TModelKey, TModel>
{
    private readonly Dictionary<TModelKey, TModel> _models = new Dictionary<TModelKey, TModel>();
    private readonly bool _eagerLoad;
    private bool _loaded;
    private readonly Func<IDataQueries<TModelKey, TModel>> _modelQueriesFactory;
    private readonly Func<TModel, TModelKey> _getModelKey;

    public DataCache(Func<IDataQueries<TModelKey, TModel>> modelQueriesFactory, Func<TModel, TModelKey> getModelKey, bool eagerLoad = false)
    {
        _eagerLoad = eagerLoad;
        _modelQueriesFactory = modelQueriesFactory;
        _getModelKey = getModelKey;
    }

    /// <summary>
    /// If models were cached before the first load, only the keys not already present are fetched,
    /// so those cached entries are kept rather than overwritten.
    /// </summary>
    private void Load()
    {
        if (IsLoaded) return;
        var modelQueries = _modelQueriesFactory();
        if (_models.Any())
        {
            var missingModelKeys = modelQueries.GetAllKeys().Where(k => !_models.ContainsKey(k)).ToList();
            modelQueries.GetAll(missingModelKeys).ForEach(Cache);
        }
        else
        {
            modelQueries.GetAll().ForEach(Cache);
        }
        _loaded = true;
    }

    public bool IsLoaded => _loaded;

    public List<TModel> GetAll()
    {
        Load();
        return _models.Select(kv => kv.Value).ToList();
    }

    /// <summary>
    /// Without eager loading, a key that was never cached returns default(TModel), which is null
    /// for reference types.
    /// </summary>
    public TModel Get(TModelKey modelKey)
    {
        if (_eagerLoad)
        {
            Load();
        }
        _models.TryGetValue(modelKey, out TModel model);
        return model;
    }

    public virtual void Cache(TModel model)
    {
        Cache(_getModelKey(model), model);
    }

    void Cache(TModelKey modelKey, TModel model)
    {
        _models[modelKey] = model;
    }

    public virtual void Clear()
    {
        _loaded = false;
        _models.Clear();
    }
}
