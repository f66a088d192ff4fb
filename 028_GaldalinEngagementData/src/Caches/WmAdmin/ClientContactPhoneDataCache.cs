/*
 * Holds client contact phone records: the base cache keys each one by its contact and phone guids,
 * and this class also groups them by contact guid in its own dictionary. Cache files each record
 * in that grouping and then passes it to the base, GetClientContactPhone reads only the grouping,
 * and Clear empties the grouping before calling the base Clear.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class ClientContactPhoneDataCache : DataCache<(ClientContactGuid clientContactGuid, System.Guid phoneGuid), ClientContactPhoneDataModel>
	{
		private readonly Dictionary<System.Guid, List<ClientContactPhoneDataModel>> _clientContactPhoneByClientContactGuid = new Dictionary<System.Guid, List<ClientContactPhoneDataModel>>();

		public ClientContactPhoneDataCache(System.Func<Queries.IDataQueries<(ClientContactGuid clientGuid, System.Guid phoneGuid), ClientContactPhoneDataModel>> modelQueriesFactory, bool eagerLoad = false)
			: base(modelQueriesFactory, dm => (dm.clientcontactguid, dm.phoneguid), eagerLoad)
		{ }

		public override void Cache(ClientContactPhoneDataModel model)
		{
			// Each call appends, so caching the same record twice lists it twice for that contact.
			if (!_clientContactPhoneByClientContactGuid.ContainsKey(model.clientcontactguid))
			{
				_clientContactPhoneByClientContactGuid[model.clientcontactguid] = new List<ClientContactPhoneDataModel>();
			}
			_clientContactPhoneByClientContactGuid[model.clientcontactguid].Add(model);
			base.Cache(model);
		}

		/// <summary>
		/// Returns the stored list itself, not a copy. An unknown contact gets a new empty list
		/// that is not kept.
		/// </summary>
		public List<ClientContactPhoneDataModel> GetClientContactPhone(ClientContactGuid clientGuid)
		{
			if (!_clientContactPhoneByClientContactGuid.TryGetValue(clientGuid, out var result))
			{
				result = new List<ClientContactPhoneDataModel>();
			}
			return result;
		}

		public override void Clear()
		{
			_clientContactPhoneByClientContactGuid.Clear();
			base.Clear();
		}
	}
}
