/*
 * Represents one license assignment that can be built from its GUID alone or from a row already
 * loaded. The row is fetched through the queries object only when first needed. License type and
 * staff are resolved later still, through the context, using ids stored on the row. Reading
 * LicenseType, Staff, Unassigned, ToString or CompareTo can therefore trigger data access.
 */
using System;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.BL.Entities
{
    internal class LicenseEntity : LazyEntity<LicenseAssignmentGuid>, ILicenseEntity, IComparable
    {
        private ILicenseEntityQueries _entityQueries;
        private readonly IContext _context;
        /// <summary>
        /// Passing LoadDataModel to Get means the row is queried by LicenseAssignmentGuid unless
        /// Initialize has already supplied it.
        /// </summary>
        private SemiEagerProperty<LicenseDataModel> _dataModel;

        private LazyProperty<ILicenseTypeEntity> _licenseType;

        private LazyProperty<IStaffEntity> _staff;

        public LicenseEntity(LicenseAssignmentGuid licenseAssignmentGuid, ILicenseEntityQueries entityQueries,
            IContext context)
            : base(licenseAssignmentGuid)
        {
            _dataModel = new SemiEagerProperty<LicenseDataModel>();
            _licenseType = new LazyProperty<ILicenseTypeEntity>();
            _staff = new LazyProperty<IStaffEntity>();
            _entityQueries = entityQueries;
            _context = context;
        }

        public LicenseEntity(LicenseDataModel dataModel, ILicenseEntityQueries entityQueries, IContext context)
            : this((LicenseAssignmentGuid)dataModel.licenseguid, entityQueries, context)
        {
            // This runs after the chained constructor has created the _dataModel holder, so the
            // supplied row can be stored without a later query.
            _dataModel.Initialize(dataModel);
            _entityQueries = entityQueries;
            _context = context;
        }

        private LicenseDataModel DataModel
        {
            get { return _dataModel.Get(LoadDataModel); }
        }

        public LicenseAssignmentGuid LicenseAssignmentGuid => Guid;

        public ILicenseTypeEntity LicenseType
        {
            get
            {
                return _licenseType.Get(LoadLicenseType);
            }
        }

        public IStaffEntity Staff
        {
            get
            {
                return _staff.Get(LoadStaff);
            }
        }

        /// <summary>
        /// Tests bit 0 of dbflag: a value of 3 gives 3 &amp; 1 = 1, which is true; a value of 2
        /// gives 0, which is false.
        /// </summary>
        public bool Unassigned => (DataModel.dbflag & 1) == 1;

        public override string ToString()
        {
            // Yields "type : staff" using each entity's own ToString, which loads both related
            // entities.
            return string.Format("{0} : {1}", LicenseType, Staff);
        }

        public int CompareTo(object obj)
        {
            return ToString().CompareTo(obj.ToString());
        }

        private LicenseDataModel LoadDataModel()
        {
            return _entityQueries.GetDataModel(LicenseAssignmentGuid);
        }

        private ILicenseTypeEntity LoadLicenseType()
        {
	        // Reads DataModel first, so a GUID-only entity queries its row before the context
	        // lookup.
	        return _context.GetLicenseType((LicenseGuid)DataModel.licensetypeid);
        }

        private IStaffEntity LoadStaff()
        {
	        return _context.GetStaff((StaffGuid)DataModel.staffguid);
        }
    }
}
