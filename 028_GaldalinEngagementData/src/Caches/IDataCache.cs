/*
 * Contract for a keyed in-memory model store, filled through Cache and emptied by Clear.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Caches
{
    public interface IDataCache<in TModelKey, TModel>
    {
        bool IsLoaded { get; }

        List<TModel> GetAll();

        TModel Get(TModelKey entityKey);

        void Cache(TModel entity);

        void Clear();
    }
}
