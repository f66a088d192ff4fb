/*
 * Stores binder-to-staff assignment models in the base DataCache, keyed by the (binder, staff)
 * pair, and keeps a second index that groups the same models by binder. Cache fills both stores,
 * GetBinderStaff reads only the grouping, and Clear empties both, so they stay in step while
 * models enter through Cache. Each method logs the exception message and rethrows it.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Diagnostics.Log;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class BinderStaffDataCache: DataCache<(BinderGuid BinderGuid, StaffGuid StaffGuid), Binder_Staff_AssignedDataModel>
	{
		/// <summary>
		/// One list per binder, with one entry appended per Cache call, so caching the same model
		/// twice lists it twice.
		/// </summary>
		private readonly Dictionary<Guid, List<Binder_Staff_AssignedDataModel>> _binderStaffByBinderGuid = new Dictionary<Guid, List<Binder_Staff_AssignedDataModel>>();

		/// <summary>
		/// The lambda gives the base cache its key, built from the model's Bid and StaffGuid.
		/// </summary>
		public BinderStaffDataCache(Func<IDataQueries<(BinderGuid BinderGuid, StaffGuid StaffGuid), Binder_Staff_AssignedDataModel>> modelQueriesFactory, bool eagerLoad = false) :
			base(modelQueriesFactory, dm => (dm.Bid, dm.StaffGuid), eagerLoad)
		{
		}

		public override void Cache(Binder_Staff_AssignedDataModel model)
		{
            try
            {
                if (!_binderStaffByBinderGuid.ContainsKey(model.Bid))
                    _binderStaffByBinderGuid[model.Bid] = new List<Binder_Staff_AssignedDataModel>();

                _binderStaffByBinderGuid[model.Bid].Add(model);

                // The grouping is updated first, so an exception from base.Cache leaves the model
                // listed here.
                base.Cache(model);
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				// A bare throw keeps the original stack trace after logging.
				throw;
			}
		}

		public List<Binder_Staff_AssignedDataModel> GetBinderStaff(BinderGuid binderGuid)
		{
            try
            {
                // A binder with no cached models gets a fresh empty list, never null; a known
                // binder gets the stored list itself.
                if (!_binderStaffByBinderGuid.TryGetValue(binderGuid, out var staff))
                    staff = new List<Binder_Staff_AssignedDataModel>();

                return staff;
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				throw;
			}
		}

		public override void Clear()
		{
			try
			{
                _binderStaffByBinderGuid.Clear();
                base.Clear();
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				throw;
			}
		}
	}
}
