/*
 * Wraps one rights group record, identified by a short id, behind read-only properties that fetch
 * their data through the queries object when first read. The id-only constructor leaves the record
 * to be loaded on first access, while the record-taking constructor seeds it up front. Staff and
 * AlternateStaff read the same staff query, split it by rights number 0 or 1, and turn each guid
 * into a staff entity through the context. Sorting and ToString both use the group title.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.BL.Entities
{
    public class StaffRightsGroupEntity : IStaffRightsGroupEntity, System.IComparable
    {
        private readonly LazyProperty<List<IStaffEntity>> _alternateStaff = new LazyProperty<List<IStaffEntity>>();
        private readonly IContext _context;
        private readonly SemiEagerProperty<LU_RightsGroupDataModel> _dataModel = new SemiEagerProperty<LU_RightsGroupDataModel>();
        private readonly IStaffRightsGroupEntityQueries _entityQueries;
        private readonly LazyProperty<GroupRights> _groupRights = new LazyProperty<GroupRights>();
        private readonly IRightsBuilder _rightsBuilder;
        private readonly LazyProperty<List<IStaffEntity>> _staff = new LazyProperty<List<IStaffEntity>>();
        private readonly short _staffRightsGroupid;
        
        public StaffRightsGroupEntity(short staffRightsGroupid, IStaffRightsGroupEntityQueries entityQueries, IContext context, IRightsBuilder rightsBuilder)
        {
            _staffRightsGroupid = staffRightsGroupid;
            _entityQueries = entityQueries;
            _context = context;
            _rightsBuilder = rightsBuilder;
		}

		/// <summary>
		/// Chains with the record's own id, so StaffGroupId and the stored id agree.
		/// </summary>
		public StaffRightsGroupEntity(LU_RightsGroupDataModel dataModel, IStaffRightsGroupEntityQueries entityQueries, IContext context, IRightsBuilder rightsBuilder) : this (dataModel.RightsGroupid, entityQueries, context, rightsBuilder)
		{
			_dataModel.Initialize(dataModel);
		}

		#region Properties

		private LU_RightsGroupDataModel DataModel
		{
			get { return _dataModel.Get(() => _entityQueries.GetDataModel(_staffRightsGroupid)); }
		}

        public GroupRights GroupRights
        {
            // Passes the group id and the raw rights bytes from the record to the rights builder.
            get { return _groupRights.Get(() => _rightsBuilder.BuildGroupRights(StaffGroupId, Rights)); }
        }
		
		public short StaffGroupId
		{
			get { return DataModel.RightsGroupid; }
		}

		public string Name
		{
			get { return DataModel.Title; }
		}

		public string Description
		{
			get { return DataModel.Description; }
		}

		public System.DateTime? LastChangedDate
		{
			get { return DataModel.lastchangeddate; }
		}

		public bool Deleted
		{
			// Bit 0 of the flag marks deletion: for example, dbflag 3 gives 3 & 1 = 1, so Deleted
			// is true, while 2 gives 0, so it is false.
			get { return (DataModel.dbflag & 1) == 1; }
		}

        public List<IStaffEntity> Staff
        {
            get
            { 
                // Keeps only rows with rights number 0, and an empty list goes in as the second
                // argument next to the loader.
                return _staff.Get(() => _entityQueries.GetStaff(StaffGroupId)
                        .Where(ra => ra.rights_no == 0)
                        .Select(ra => _context.GetStaff((StaffGuid)ra.staffguid)).ToList(), new List<IStaffEntity>()); }
        }

        public List<IStaffEntity> AlternateStaff
        {
            get
            { 
                // Filters the same query on rights number 1, so each row lands in at most one of
                // the two lists.
                return _alternateStaff.Get(() => _entityQueries.GetStaff(StaffGroupId)
                        .Where(ra => ra.rights_no == 1)
                        .Select(ra => _context.GetStaff((StaffGuid)ra.staffguid)).ToList(), new List<IStaffEntity>()); }
        }

		public byte[] Rights
		{
			get { return DataModel.Rights; }
		}

		#endregion Properties

		public int CompareTo(object obj)
		{
			// Orders by title text, and obj must not be null because its ToString is called.
			return ToString().CompareTo(obj.ToString());
		}

		public override string ToString()
		{
			return Name;
		}
    }
}
