/*
 * Stores binder-to-team models in the base DataCache under the (binder, team) pair and groups them
 * by binder in a side dictionary. Models must pass through Cache to reach the grouping.
 * GetBinderTeam reads the grouping and Clear resets both stores. Every method logs the exception
 * message and rethrows.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Diagnostics.Log;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class BinderTeamDataCache: DataCache<(BinderGuid BinderGuid, TeamGuid TeamGuid), Binder_TeamDataModel>
	{
		/// <summary>
		/// Lists are created on the first model for a binder and only grow until Clear.
		/// </summary>
		private readonly Dictionary<Guid, List<Binder_TeamDataModel>> _binderTeamByBinderGuid = new Dictionary<Guid, List<Binder_TeamDataModel>>();

		/// <summary>
		/// The base cache keys each model by its bid and teamguid fields.
		/// </summary>
		public BinderTeamDataCache(Func<IDataQueries<(BinderGuid BinderGuid, TeamGuid TeamGuid), Binder_TeamDataModel>> modelQueriesFactory, bool eagerLoad = false) :
			base(modelQueriesFactory, dm => (dm.bid, dm.teamguid), eagerLoad)
		{
		}

		public override void Cache(Binder_TeamDataModel model)
		{
            try
            {
                if (!_binderTeamByBinderGuid.ContainsKey(model.bid))
                    _binderTeamByBinderGuid[model.bid] = new List<Binder_TeamDataModel>();

                _binderTeamByBinderGuid[model.bid].Add(model);

                // The binder list is appended before the base call, so a failure there still
                // leaves the model in the grouping.
                base.Cache(model);
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				throw;
			}
		}

		public List<Binder_TeamDataModel> GetBinderTeam(BinderGuid binderGuid)
		{
            try
            {
                // A miss returns a new empty list, so callers can iterate without a null check.
                if (!_binderTeamByBinderGuid.TryGetValue(binderGuid, out var team))
                    team = new List<Binder_TeamDataModel>();

                return team;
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
                _binderTeamByBinderGuid.Clear();
                // The side index is emptied first; both are reset in one call.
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
