/*
 * Gives department entities to the business layer. It maps the data models from the department
 * data queries through the entity factory and passes key lists through without mapping them.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    internal class DepartmentEntityQueries : IDepartmentEntityQueries
    {
        private readonly IDepartmentDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;

        public DepartmentEntityQueries(IDepartmentDataQueries dataQueries, IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _entityFactory = entityFactory;
        }
        
        public List<IDepartmentEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateDepartment(dm)).ToList();
        }
        

        public List<IDepartmentEntity> GetAll(List<short> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateDepartment(dm)).ToList();
        }

        public IDepartmentEntity Get(short key)
        {
            // The data query's result for the key goes to the factory as is, with no check here
            // before mapping.
            return _entityFactory.CreateDepartment(_dataQueries.Get(key));
        }

        public List<short> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<short> GetPageKeys(int pageNumber, int pageSize)
        {
            // This method always passes null as the third argument to the data query. Only the
            // page number and page size come from the caller.
            return _dataQueries.GetPageKeys(pageNumber, pageSize, null);
        }
    }
}
