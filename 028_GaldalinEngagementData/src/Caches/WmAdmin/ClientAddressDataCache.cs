/*
 * Stores client address models in the base DataCache under the (client, address) pair and keeps
 * one address per client in a side dictionary. Cache writes both, GetClientAddress reads the side
 * dictionary, and Clear empties both. Each method logs the exception message and rethrows.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Diagnostics.Log;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class ClientAddressDataCache: DataCache<(ClientGuid ClientGuid, Guid ClientAddressGuid), ClientAddressDataModel>
	{
		/// <summary>
		/// Unlike the list-based caches, this holds a single model per client.
		/// </summary>
		private readonly Dictionary<Guid, ClientAddressDataModel> _clientAddressByClientGuid = new Dictionary<Guid, ClientAddressDataModel>();

		public ClientAddressDataCache(Func<IDataQueries<(ClientGuid ClientGuid, Guid ClientAddressGuid), ClientAddressDataModel>> modelQueriesFactory, bool eagerLoad = false) :
			base(modelQueriesFactory, dm => (dm.clientguid, dm.clientaddressguid), eagerLoad)
		{
		}

		public override void Cache(ClientAddressDataModel model)
		{
            try
            {
                if(!_clientAddressByClientGuid.ContainsKey(model.clientguid))
                    _clientAddressByClientGuid[model.clientguid] = new ClientAddressDataModel();

                // Assignment overwrites, so when a client has several addresses the one cached
                // last is returned.
                _clientAddressByClientGuid[model.clientguid] = model;

                // The base cache still keeps every address under its own (client, address) key.
                base.Cache(model);
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				throw;
			}
		}

		public ClientAddressDataModel GetClientAddress(ClientGuid clientGuid)
		{
            try
            {
                // A miss leaves clientAddress at its default value, which is returned as is.
                _clientAddressByClientGuid.TryGetValue(clientGuid, out var clientAddress);
                return clientAddress;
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
                // Both stores are emptied so the single-address view and the base cache stay
                // consistent.
                _clientAddressByClientGuid.Clear();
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
