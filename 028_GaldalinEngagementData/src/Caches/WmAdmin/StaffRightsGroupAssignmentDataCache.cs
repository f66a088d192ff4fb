/*
 * Holds assignments of staff to rights groups, keyed in the base cache by staff guid and a short
 * rights group id, and grouped here by staff guid so one lookup lists every cached group of a
 * staff member. Cache adds each record to the grouping and then to the base, and Clear empties the
 * grouping before calling the base Clear.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class StaffRightsGroupAssignmentDataCache : DataCache<(StaffGuid staffGuid, short rightsGroupId), Staff_RightsGroupDataModel>
	{
		private readonly Dictionary<System.Guid, List<Staff_RightsGroupDataModel>> _staffRightsGroupAssignmentByStaffGuid = new Dictionary<System.Guid, List<Staff_RightsGroupDataModel>>();

		public StaffRightsGroupAssignmentDataCache(System.Func<Queries.IDataQueries<(StaffGuid staffGuid, short rightsGroupId), Staff_RightsGroupDataModel>> modelQueriesFactory, bool eagerLoad = false)
			: base(modelQueriesFactory, dm => (dm.staffguid, dm.rightsgroupid), eagerLoad)
		{ }

		public override void Cache(Staff_RightsGroupDataModel model)
		{
			if (!_staffRightsGroupAssignmentByStaffGuid.ContainsKey(model.staffguid))
			{
				_staffRightsGroupAssignmentByStaffGuid[model.staffguid] = new List<Staff_RightsGroupDataModel>();
			}
			// Repeated calls append again without a duplicate check, so one assignment cached
			// twice appears twice in the list.
			_staffRightsGroupAssignmentByStaffGuid[model.staffguid].Add(model);
			base.Cache(model);
		}

		public List<Staff_RightsGroupDataModel> GetStaffRightsGroupAssignment(StaffGuid staffGuid)
		{
			if (!_staffRightsGroupAssignmentByStaffGuid.TryGetValue(staffGuid, out var result))
			{
				result = new List<Staff_RightsGroupDataModel>();
			}
			return result;
		}

		public override void Clear()
		{
			_staffRightsGroupAssignmentByStaffGuid.Clear();
			base.Clear();
		}
	}
}
