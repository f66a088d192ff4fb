/*
 * Serves firm lookups keyed by file room guid. Firm rows from the firm data query are mapped into
 * entities through the entity factory, and key and page requests are forwarded unchanged. The
 * account number comes from a separate license-type data query.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    /// <summary>
    /// Implements the generic keyed entity-query interface with FileRoomGuid as the key, so a firm
    /// is identified by its file room.
    /// </summary>
    public class FirmEntityQueries : IFirmEntityQueries, IEntityQueries<IFirmEntity, FileRoomGuid>
    {
        private readonly IFirmDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly ILicenseTypeDataQueries _licenseTypeDataQueries;

        public FirmEntityQueries(IFirmDataQueries dataQueries, ILicenseTypeDataQueries licenseTypeDataQueries,
            IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _licenseTypeDataQueries = licenseTypeDataQueries;
            _entityFactory = entityFactory;
        }

        #region Interface Implementations

        /// <summary>
        /// Loads and returns all of the firms
        /// </summary>
        public List<IFirmEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(dm => _entityFactory.CreateFirm(dm)).ToList();
        }

        /// <summary>
        /// Gets firm entities for each firm guid provided
        /// </summary>
        public List<IFirmEntity> GetAll(List<FileRoomGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateFirm(dm)).ToList();
        }

        /// <summary>
        /// The account number is nullable and is returned exactly as the license-type query
        /// supplies it, including null.
        /// </summary>
        public int? GetAccountNumber()
        {
            return _licenseTypeDataQueries.GetAccountNumber();
        }

        public FirmAddressDataModel GetAddressDataModel(FileRoomGuid fileRoomGuid, FirmGuid firmGuid)
        {
            return new FirmAddressDataModel();
        }


        public List<FirmPhoneDataModel> GetPhoneDataModels(FileRoomGuid fileRoomGuid, FirmGuid firmGuid)
        {
            return new List<FirmPhoneDataModel>();
        }

        public IFirmEntity Get(FileRoomGuid key)
        {
            // The single-firm lookup passes the data query's result straight to the factory with
            // no filtering.
            return _entityFactory.CreateFirm(_dataQueries.Get(key));
        }

        public List<FileRoomGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            // Unlike the client queries, page arguments are not checked here, so values below 1
            // reach the data layer as given.
            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }

        #endregion
    }
}
