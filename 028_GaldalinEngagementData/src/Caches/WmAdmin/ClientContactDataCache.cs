/*
 * Stores client contact models in the base DataCache, keyed by the (client, contact) pair, and
 * groups them by client in a side dictionary. Cache appends to the client's list and then passes
 * the model to the base, GetClientContact returns that list, and Clear resets both stores. Each
 * method logs the exception message and rethrows.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Diagnostics.Log;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class ClientContactDataCache: DataCache<(ClientGuid ClientGuid, ClientContactGuid ClientContactGuid), ClientContactDataModel>
	{
		/// <summary>
		/// One list per client; entries accumulate across Cache calls until Clear.
		/// </summary>
		private readonly Dictionary<Guid, List<ClientContactDataModel>> _clientContactByClientGuid = new Dictionary<Guid, List<ClientContactDataModel>>();

		/// <summary>
		/// The base key combines the model's clientguid and clientcontactguid.
		/// </summary>
		public ClientContactDataCache(Func<IDataQueries<(ClientGuid ClientGuid, ClientContactGuid ClientContactGuid), ClientContactDataModel>> modelQueriesFactory, bool eagerLoad = false) :
			base(modelQueriesFactory, dm => (dm.clientguid, dm.clientcontactguid), eagerLoad)
		{
		}

		public override void Cache(ClientContactDataModel model)
		{
            try
            {
                if (!_clientContactByClientGuid.ContainsKey(model.clientguid))
                    _clientContactByClientGuid[model.clientguid] = new List<ClientContactDataModel>();

                // The list grows by one per call, so the same contact cached twice appears twice.
                _clientContactByClientGuid[model.clientguid].Add(model);

                base.Cache(model);
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				throw;
			}
		}

		public List<ClientContactDataModel> GetClientContact(ClientGuid clientGuid)
		{
            try
            {
                // A client with no contacts gets a new empty list; a known client gets the stored
                // list, so changes to it alter the index.
                if (!_clientContactByClientGuid.TryGetValue(clientGuid, out var clientContact))
                    clientContact = new List<ClientContactDataModel>();

                return clientContact;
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
                // Clearing the grouping before the base leaves neither store holding models the
                // other has dropped.
                _clientContactByClientGuid.Clear();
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
