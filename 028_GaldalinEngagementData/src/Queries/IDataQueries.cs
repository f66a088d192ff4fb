/*
 * Generic read contract: every model, the models for given keys, or only the keys.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries
{
    public interface IDataQueries<TKey, TModel>
    {
        List<TModel> GetAll();

        List<TModel> GetAll(List<TKey> keys);

        List<TKey> GetAllKeys();
    }
}
