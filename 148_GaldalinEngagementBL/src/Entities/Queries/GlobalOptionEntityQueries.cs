/*
 * Reads global options through the data queries and turns each data model into an entity with the
 * entity factory. Unlike the other query classes, it is public and keys options by the
 * GlobalOptionIds enum instead of short. The same enum type flows through every key parameter and
 * key list.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Enums;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class GlobalOptionEntityQueries : IGlobalOptionEntityQueries
    {
        private readonly IGlobalOptionDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;

        public GlobalOptionEntityQueries(IGlobalOptionDataQueries dataQueries,IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _entityFactory = entityFactory;
        }
        
        public List<IGlobalOptionEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateGlobalOption(dm)).ToList();
        }
        

        public List<IGlobalOptionEntity> GetAll(List<GlobalOptionIds> keys)
        {
            // Enum keys are forwarded as is. The data layer chooses the matches, and each match is
            // mapped in the order it is returned.
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateGlobalOption(dm)).ToList();
        }

        public IGlobalOptionEntity Get(GlobalOptionIds key)
        {
            return _entityFactory.CreateGlobalOption(_dataQueries.Get(key));
        }

        public List<GlobalOptionIds> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<GlobalOptionIds> GetPageKeys(int pageNumber, int pageSize)
        {
            // The third argument is fixed to null here, so callers control only the page number
            // and page size.
            return _dataQueries.GetPageKeys(pageNumber, pageSize, null);
        }
    }
}
