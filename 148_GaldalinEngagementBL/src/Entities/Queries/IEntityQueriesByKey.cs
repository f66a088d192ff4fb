// The keyed entity queries that 148's *EntityQueries classes implement (their "IEntityQueries<TEntity,TKey> Members"
// regions); its source is not in the tree.
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    /// <summary>
    /// Contract for fetching the entities of a single type by key, all of them, their keys or a page of keys.
    /// </summary>
    public interface IEntityQueries<TEntity, TKey> : IEntityQueries<TEntity>
    {
        List<TEntity> GetAll(List<TKey> keys);
        TEntity Get(TKey key);
        List<TKey> GetAllKeys();
        List<TKey> GetPageKeys(int pageNumber, int pageSize);
    }
}
