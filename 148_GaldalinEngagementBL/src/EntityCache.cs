using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Queries;

namespace Galdalin.Engagement.BL
{
    /// <summary>
    /// Provides unified means to get entities created and persisted somewhere in physical data source like WM database or Knowledge Coach.
    /// </summary>
    /// <typeparam name="TEntityKey">Specifies type of entity key.</typeparam>
    /// <typeparam name="TEntity">Specifies type of entity.</typeparam>
    internal class EntityCache<TEntityKey, TEntity> : IEntityCache<TEntityKey, TEntity>
    {
        private readonly bool _eagerLoad;

        /// <summary>
        /// Keys come from the caller or from _getEntityKey, so duplicates overwrite the earlier
        /// entry.
        /// </summary>
        private readonly Dictionary<TEntityKey, TEntity> _entities = new Dictionary<TEntityKey, TEntity>();

        private readonly Func<IEntityQueries<TEntity, TEntityKey>> _entityQueriesFactory;

        private readonly Func<TEntity, TEntityKey> _getEntityKey;

        private bool _loaded;

        public EntityCache(
            Func<IEntityQueries<TEntity, TEntityKey>> entityQueriesFactory,
            Func<TEntity, TEntityKey> getEntityKey,
            bool eagerLoad = false)
        {
            _eagerLoad = eagerLoad;
            _entityQueriesFactory = entityQueriesFactory;
            _getEntityKey = getEntityKey;
        }

        /// <summary>
        /// Gets all entities. If not already done, caches all entities in memory first.
        /// </summary>
        /// <returns>List of cached entities.</returns>
        public List<TEntity> GetAll()
        {
            Load();
            // Order follows the dictionary, not the data source.
            return _entities.Select(kv => kv.Value).ToList();
        }

        /// <summary>
        /// Gets an entity by its key. Caches the given entity when not already cached or loads all entities.
        /// </summary>
        /// <param name="entityKey">The entity's key.</param>
        /// <returns>The entity with the given key or null if absent.</returns>
        public TEntity Get(TEntityKey entityKey)
        {
            // With eager loading, the first single-key Get reads the whole set; otherwise only the
            // missing key is queried.
            if (_eagerLoad)
                Load();

            TEntity entity;
            _entities.TryGetValue(entityKey, out entity);

            // A cached null is treated as a miss, and a null from the query is never cached, so
            // absent keys hit the source on every call.
            if (entity == null)
            {
                entity = _entityQueriesFactory().Get(entityKey);
                if (entity != null)
                    Cache(entityKey, entity);
            }

            return entity;
        }

        /// <summary>
        /// Manually does caching of entities.
        /// </summary>
        /// <param name="entityKey">The entity's key.</param>
        /// <param name="entity">Entity to be cached.</param>
        public void Cache(TEntityKey entityKey, TEntity entity)
        {
            _entities[entityKey] = entity;
        }

        /// <summary>
        /// Clears all cached entities.
        /// </summary>
        public void Clear()
        {
            // Resetting _loaded lets the next GetAll or eager Get reload from the source.
            _loaded = false;
            _entities.Clear();
        }

        /// <summary>
        /// Gets all entities that match keys supplied.
        /// </summary>
        /// <param name="entityKeys">Entities' keys that should be retrieved.</param>
        public List<TEntity> Get(List<TEntityKey> entityKeys)
        {
            var entityQueries = _entityQueriesFactory();

            // When the cache already holds entities, only keys not yet cached are queried, to
            // avoid refetching.
            if (_entities.Any())
            {
                // We need to keep cached set collection up to date.

                var missingKeys = entityKeys.Except(_entities.Keys).ToList();
                // Keys the source does not return are never cached, so they are left out of the
                // result below.
                entityQueries.GetAll(missingKeys).ForEach(Cache);
            }
            else
            {
                // There are no cached entities, so load them all.

                entityQueries.GetAll(entityKeys).ForEach(Cache);
            }

            // Pick entities that should be returned.
            return entityKeys.Where(k => _entities.ContainsKey(k)).Select(k => _entities[k]).ToList();
        }

        private void Load()
        {
            // Once loaded, later calls never see rows added to the source until Clear.
            if (_loaded)
                return;

            var entityQueries = _entityQueriesFactory();

            if (_entities.Any())
            {
                // Take only entities that are not in cache yet.
                var keys = entityQueries.GetAllKeys().Where(k => !_entities.ContainsKey(k)).ToList();
                entityQueries.GetAll(keys).ForEach(Cache);
            }
            else
                entityQueries.GetAll().ForEach(Cache);

            _loaded = true;
        }

        private void Cache(TEntity entity)
        {
            try
            {
                // Any exception from the key selector is swallowed, so that entity is silently
                // left out of the cache.
                Cache(_getEntityKey(entity), entity);
            }
            catch
            {
            }
        }
    }
}
