/*
 * Generic key-to-entity cache: store an entity with Cache, read one or many by key, list them all,
 * or empty the cache.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL
{
    public interface IEntityCache<TEntityKey, TEntity>
    {
        List<TEntity> GetAll();
        void Cache(TEntityKey entityKey, TEntity entity);
        void Clear();
        TEntity Get(TEntityKey entityKey);
        List<TEntity> Get(List<TEntityKey> entityKeys);
    }
}
