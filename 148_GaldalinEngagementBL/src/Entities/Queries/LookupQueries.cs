/*
 * Four lookup query classes turn data-layer records into business entities through a shared entity
 * factory. Each class receives its data queries and the factory in its constructor. Its GetAll and
 * Get methods map each data model through the matching factory create method, while its key and
 * page methods return the data layer's keys unchanged. License types differ: the data layer
 * returns a list of rows for each license, and the rows are merged into one data model before the
 * factory sees them.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Common.Data.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
	internal class IndustryTypeEntityQueries : IIndustryTypeEntityQueries
	{
		private readonly IIndustryTypeDataQueries _dataQueries;
		private readonly IEntityFactory _entityFactory;

		public IndustryTypeEntityQueries(IIndustryTypeDataQueries dataQueries, IEntityFactory entityFactory)
		{
			_dataQueries = dataQueries;
			_entityFactory = entityFactory;
		}

        public List<IIndustryTypeEntity> GetAll()
		{
			return _dataQueries.GetAll().Select(dm => _entityFactory.CreateIndustryType(dm)).ToList();
		}

		public List<IIndustryTypeEntity> GetAll(List<short> keys)
		{
			return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateIndustryType(dm)).ToList();
		}

		public IIndustryTypeEntity Get(short key)
		{
			return _entityFactory.CreateIndustryType(_dataQueries.Get(key));
		}

		public List<short> GetAllKeys()
		{
			return _dataQueries.GetAllKeys();
		}

		public List<short> GetPageKeys(int pageNumber, int pageSize)
		{
			// Passes null as the data layer's third paging argument, so callers of this class
			// cannot set it.
			return _dataQueries.GetPageKeys(pageNumber, pageSize, null);
		}
	}

	internal class LicenseTypeEntityQueries : ILicenseTypeEntityQueries
	{
		private readonly ILicenseTypeDataQueries _dataQueries;
		private readonly IEntityFactory _entityFactory;

		public LicenseTypeEntityQueries(ILicenseTypeDataQueries dataQueries, IEntityFactory entityFactory)
		{
			_dataQueries = dataQueries;
			_entityFactory = entityFactory;
		}

		public List<ILicenseTypeEntity> GetAll()
		{
			// Each element returned by the data layer is a list of rows for one license, collapsed
			// to a single model before the factory call.
			return _dataQueries.GetAll().Select(dm => _entityFactory.CreateLicenseType(ToSingleDataModel(dm))).ToList();
		}

		public List<ILicenseTypeEntity> GetAll(List<LicenseGuid> keys)
		{
			return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateLicenseType(ToSingleDataModel(dm))).ToList();
		}

		public ILicenseTypeEntity Get(LicenseGuid key)
		{
			// Unlike GetAll and GetDataModel, this takes the first row directly without merging
			// account fields from later rows. If the list is empty, the factory receives null.
			return _entityFactory.CreateLicenseType(_dataQueries.Get(key).FirstOrDefault());
		}

		public List<LicenseGuid> GetAllKeys()
		{
			return _dataQueries.GetAllKeys();
		}

		public List<LicenseGuid> GetPageKeys(int pageNumber, int pageSize)
		{
			return _dataQueries.GetPagedKeys(pageNumber, pageSize, null);
		}

        /// <summary>
        /// Returns the merged model from ToSingleDataModel, so its account fields can come from a
        /// later row, unlike Get.
        /// </summary>
        public LU_LicenseTypeDataModel GetDataModel(LicenseGuid licenseGuid)
        {
            var licenses = _dataQueries.Get(licenseGuid);
            var dm = ToSingleDataModel(licenses);

            return dm;
        }

		/// <summary>
		/// Returns the first row, overwriting its account number, group code, license count and
		/// last-changed date with those of the first row whose AccountNo is nonzero. For example,
		/// rows [A with AccountNo 0, B with AccountNo 42] yield A carrying 42 and B's other three
		/// fields. The first row is changed in place. An empty list makes First throw
		/// InvalidOperationException.
		/// </summary>
		private LU_LicenseTypeDataModel ToSingleDataModel(List<LU_LicenseTypeDataModel> dataModels)
		{
            // Note: Assumes a license only has a single license count if it has more than one license data model.
            LU_LicenseTypeDataModel accountNoDataModel = dataModels.FirstOrDefault(dm => dm.AccountNo != 0);
			LU_LicenseTypeDataModel dataModel = dataModels.First();
			// When no row has a nonzero AccountNo, the first row is returned unchanged.
			if (accountNoDataModel != null)
			{
                dataModel.AccountNo = accountNoDataModel.AccountNo;
                dataModel.GroupCode = accountNoDataModel.GroupCode;
                dataModel.licensecount = accountNoDataModel.licensecount;
                dataModel.lastchangeddate = accountNoDataModel.lastchangeddate;
			}
            return dataModel;
        }
	}
	internal class OfficeServerEntityQueries : IOfficeServerEntityQueries
	{
		private readonly IOfficeServerDataQueries _dataQueries;
		private readonly IEntityFactory _entityFactory;

		public OfficeServerEntityQueries(IOfficeServerDataQueries dataQueries, IEntityFactory entityFactory)
		{
			_dataQueries = dataQueries;
			_entityFactory = entityFactory;
		}

		public List<IOfficeServerEntity> GetAll()
		{
			return _dataQueries.GetAll().Select(dm => _entityFactory.CreateOfficeServer(dm)).ToList();
		}

		public  List<IOfficeServerEntity> GetAll(List<OfficeServerGuid> keys)
		{
			return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreateOfficeServer(dm)).ToList();
		}

		public IOfficeServerEntity Get(OfficeServerGuid key)
		{
			// Routes through GetDataModel so that Get and GetDataModel read the same record for a
			// key.
			return _entityFactory.CreateOfficeServer(GetDataModel(key));
		}

		public List<OfficeServerGuid> GetAllKeys()
		{
			return _dataQueries.GetAllKeys();
		}

		public List<OfficeServerGuid> GetPageKeys(int pageNumber, int pageSize)
		{
			return _dataQueries.GetPageKeys(pageNumber, pageSize, null);
		}

		public CFRServerDataModel GetDataModel(OfficeServerGuid officeServerGuid)
		{
	        return _dataQueries.Get(officeServerGuid);
		}
	}

	internal class PositionEntityQueries : IPositionEntityQueries
	{
		private readonly IPositionDataQueries _dataQueries;
		private readonly IEntityFactory _entityFactory;

		public PositionEntityQueries(IPositionDataQueries dataQueries, IEntityFactory entityFactory)
		{
			_dataQueries = dataQueries;
			_entityFactory = entityFactory;
		}

		public List<IPositionEntity> GetAll()
		{
			return _dataQueries.GetAll().Select(dm => _entityFactory.CreatePosition(dm)).ToList();
		}

		public List<IPositionEntity> GetAll(List<short> keys)
		{
			return _dataQueries.GetAll(keys).Select(dm => _entityFactory.CreatePosition(dm)).ToList();
		}

		public IPositionEntity Get(short key)
		{
			return _entityFactory.CreatePosition(_dataQueries.Get(key));
		}

		public List<short> GetAllKeys()
		{
			return _dataQueries.GetAllKeys();
		}

		public List<short> GetPageKeys(int pageNumber, int pageSize)
		{
			// Like the other classes, paging passes null as the third argument and returns keys
			// only. Callers load the entities afterwards with GetAll(keys).
			return _dataQueries.GetPageKeys(pageNumber, pageSize, null);
		}
	}
}
