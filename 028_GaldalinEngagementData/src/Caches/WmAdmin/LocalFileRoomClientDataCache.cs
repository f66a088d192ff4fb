/*
 * Holds links between local file rooms and clients, keyed in the base cache by file room and
 * client guid, and grouped here by file room guid so all cached clients of one room come from one
 * lookup. Cache adds to the grouping before passing the record to the base, and Clear empties the
 * grouping before calling the base Clear, so the two stay in step.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class LocalFileRoomClientDataCache : DataCache<(FileRoomGuid binderGuid, ClientGuid clientGuid), LFR_ClientDataModel>
	{
		private readonly Dictionary<System.Guid, List<LFR_ClientDataModel>> _localFileRoomClientByFileRoomGuid = new Dictionary<System.Guid, List<LFR_ClientDataModel>>();

		public LocalFileRoomClientDataCache(System.Func<Queries.IDataQueries<(FileRoomGuid binderGuid, ClientGuid clientGuid), LFR_ClientDataModel>> modelQueriesFactory, bool eagerLoad = false)
			: base(modelQueriesFactory, dm => (dm.lfrguid, dm.clientguid), eagerLoad)
		{ }

		public override void Cache(LFR_ClientDataModel model)
		{
			if (!_localFileRoomClientByFileRoomGuid.ContainsKey(model.lfrguid))
			{
				_localFileRoomClientByFileRoomGuid[model.lfrguid] = new List<LFR_ClientDataModel>();
			}
			_localFileRoomClientByFileRoomGuid[model.lfrguid].Add(model);
			base.Cache(model);
		}

		public List<LFR_ClientDataModel> GetLocalFileRoomClient(FileRoomGuid binderGuid)
		{
			if (!_localFileRoomClientByFileRoomGuid.TryGetValue(binderGuid, out var result))
			{
				result = new List<LFR_ClientDataModel>();
			}
			return result;
		}

		public override void Clear()
		{
			_localFileRoomClientByFileRoomGuid.Clear();
			base.Clear();
		}
	}
}
