/*
 * Holds staff phone records, keyed in the base cache by staff and phone guid, and grouped here by
 * staff guid so one lookup returns all cached phones of a staff member. Only Cache feeds the
 * grouping, so records must enter through it. Clear empties the grouping and then calls the base
 * Clear.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class StaffPhoneDataCache : DataCache<(StaffGuid staffGuid, System.Guid phoneGuid), StaffPhoneDataModel>
	{
		private readonly Dictionary<System.Guid, List<StaffPhoneDataModel>> _staffPhoneByStaffGuid = new Dictionary<System.Guid, List<StaffPhoneDataModel>>();

		public StaffPhoneDataCache(System.Func<Queries.IDataQueries<(StaffGuid staffGuid, System.Guid phoneGuid), StaffPhoneDataModel>> modelQueriesFactory, bool eagerLoad = false)
			: base(modelQueriesFactory, dm => (dm.staffguid, dm.phoneguid), eagerLoad)
		{ }

		public override void Cache(StaffPhoneDataModel model)
		{
			if (!_staffPhoneByStaffGuid.ContainsKey(model.staffguid))
			{
				_staffPhoneByStaffGuid[model.staffguid] = new List<StaffPhoneDataModel>();
			}
			_staffPhoneByStaffGuid[model.staffguid].Add(model);
			base.Cache(model);
		}

		/// <summary>
		/// Passing a StaffGuid to a dictionary keyed by System.Guid relies on its conversion to
		/// System.Guid. The list returned is the stored one, not a copy.
		/// </summary>
		public List<StaffPhoneDataModel> GetStaffPhone(StaffGuid staffGuid)
		{
			if (!_staffPhoneByStaffGuid.TryGetValue(staffGuid, out var result))
			{
				result = new List<StaffPhoneDataModel>();
			}
			return result;
		}

		public override void Clear()
		{
			_staffPhoneByStaffGuid.Clear();
			base.Clear();
		}
	}
}
