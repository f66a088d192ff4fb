/*
 * Holds client phone records, keyed in the base cache by client and phone guid, and grouped here
 * by client guid so one lookup gives every cached phone of a client. Cache adds each record to the
 * grouping and then to the base, Clear empties the grouping and then calls the base Clear, and
 * GetClientPhone reads only the grouping.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class ClientPhoneDataCache : DataCache<(ClientGuid clientGuid, System.Guid phoneGuid), ClientPhoneDataModel>
	{
		private readonly Dictionary<System.Guid, List<ClientPhoneDataModel>> _clientPhoneByClientGuid = new Dictionary<System.Guid, List<ClientPhoneDataModel>>();

		public ClientPhoneDataCache(System.Func<Queries.IDataQueries<(ClientGuid clientGuid, System.Guid phoneGuid), ClientPhoneDataModel>> modelQueriesFactory, bool eagerLoad = false)
			: base(modelQueriesFactory, dm => (dm.clientguid, dm.phoneguid), eagerLoad)
		{ }

		public override void Cache(ClientPhoneDataModel model)
		{
			if (!_clientPhoneByClientGuid.ContainsKey(model.clientguid))
			{
				_clientPhoneByClientGuid[model.clientguid] = new List<ClientPhoneDataModel>();
			}
			_clientPhoneByClientGuid[model.clientguid].Add(model);
			base.Cache(model);
		}

		public List<ClientPhoneDataModel> GetClientPhone(ClientGuid clientGuid)
		{
			if (!_clientPhoneByClientGuid.TryGetValue(clientGuid, out var result))
			{
				// A client with no cached phones gets a new empty list that is not stored, so
				// records cached later never appear in it.
				result = new List<ClientPhoneDataModel>();
			}
			return result;
		}

		public override void Clear()
		{
			_clientPhoneByClientGuid.Clear();
			base.Clear();
		}
	}
}
