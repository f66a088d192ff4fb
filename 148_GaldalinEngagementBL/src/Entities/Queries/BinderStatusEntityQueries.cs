/*
 * Merges binder statuses from two data sources, system and custom, into one list of entities built
 * by the entity factory. Full listing, key-filtered listing and key listing all add system entries
 * first and custom entries after. A single lookup loads everything and scans it for the matching
 * id. Paging reads only the custom source.
 */
using System.Collections.Generic;
using System.Linq;
using PostSharp.Extensibility;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class BinderStatusEntityQueries : IBinderStatusEntityQueries
    {
        private readonly ICustomBinderStatusDataQueries _customBinderStatusDataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly ISystemBinderStatusDataQueries _systemBinderStatusDataQueries;

        public BinderStatusEntityQueries(ISystemBinderStatusDataQueries systemBinderStatusDataQueries,
            ICustomBinderStatusDataQueries customBinderStatusDataQueries, IEntityFactory entityFactory)
        {
            _systemBinderStatusDataQueries = systemBinderStatusDataQueries;
            _customBinderStatusDataQueries = customBinderStatusDataQueries;
            _entityFactory = entityFactory;
        }

        public List<IBinderStatusEntity> GetAll()
        {
            var lst = new List<IBinderStatusEntity>();

            // System statuses are added before custom ones, so callers see system entries first,
            // and nothing removes an id that appears in both sources.
            lst.AddRange(_systemBinderStatusDataQueries.GetAll().Select(dm => _entityFactory.CreateBinderStatus(dm)));

            lst.AddRange(_customBinderStatusDataQueries.GetAll().Select(dm => _entityFactory.CreateBinderStatus(dm)));
            return lst;
        }

        public List<IBinderStatusEntity> GetAll(List<short> keys)
        {
            var lst = new List<IBinderStatusEntity>();

            // The same key list goes to both sources, so a key found in both yields two entities.
            lst.AddRange(_systemBinderStatusDataQueries.GetAll(
                keys).Select(dm => _entityFactory.CreateBinderStatus(dm)));

            lst.AddRange(_customBinderStatusDataQueries.GetAll(
                keys).Select(dm => _entityFactory.CreateBinderStatus(dm)));

            return lst;
        }

        public IBinderStatusEntity Get(short key)
        {
            // Every status from both sources is built before the first match is taken. A system
            // status therefore wins over a custom one with the same id, and null comes back when
            // no id matches.
            return GetAll().FirstOrDefault(x => x.BinderStatusId == key);
        }

        public List<short> GetAllKeys()
        {
            var lst = new List<short>();

            lst.AddRange(_systemBinderStatusDataQueries.GetAllKeys());
            lst.AddRange(_customBinderStatusDataQueries.GetAllKeys());

            return lst;
        }

        public List<short> GetPageKeys(int pageNumber, int pageSize)
        {
            // Page numbers start at 1; a page number or size below 1 returns an empty list without
            // calling the data layer.
            if (pageNumber < 1)
                return new List<short>();
            if (pageSize < 1)
                return new List<short>();

            // Only custom status keys are paged, so system keys never appear in a page, unlike in
            // GetAllKeys.
            return _customBinderStatusDataQueries.GetPageKeys(pageNumber, pageSize);
        }
    }
}
