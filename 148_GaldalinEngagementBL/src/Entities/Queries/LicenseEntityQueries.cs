/*
 * Turns license data models read through the data-query interface into license entities using the
 * entity factory, keyed by license assignment GUIDs. Key listing and paging pass straight through
 * to the data layer, while the entity-returning methods map each data model through the factory.
 * Get reuses GetDataModel, so the entity lookup and the raw lookup share one path.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class LicenseEntityQueries : ILicenseEntityQueries
    {
        private readonly ILicenseDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;

        public LicenseEntityQueries(ILicenseDataQueries dataQueries, IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _entityFactory = entityFactory;
        }

        public List<ILicenseEntity> GetAll()
        {
            // ToList runs the query now, so the factory is called once per model here and not
            // again each time the caller enumerates the result.
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateLicense(dm)).ToList();
        }

        public List<ILicenseEntity> GetAll(List<LicenseAssignmentGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateLicense(dm)).ToList();
        }

        public ILicenseEntity Get(LicenseAssignmentGuid key)
        {
            return _entityFactory.CreateLicense(GetDataModel(key));
        }

        public List<LicenseAssignmentGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<LicenseAssignmentGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            // Page arguments reach the data layer as given, with no range check at this level.
            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }

        public LicenseDataModel GetDataModel(LicenseAssignmentGuid licenseAssignmentGuid) => _dataQueries.Get(licenseAssignmentGuid);
    }
}
