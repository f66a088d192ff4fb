/*
 * Stores central file room to client models in the base DataCache, keyed by the (file room,
 * client) pair, and groups them by file room in a side dictionary. Cache appends to the file
 * room's list and then hands the model to the base, GetCentralFileRoomClient reads that list, and
 * Clear resets both. Each method logs the exception message and rethrows.
 */
using System;
using System.Collections.Generic;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries;
using Galdalin.Engagement.Infrastructure.Diagnostics.Log;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Caches.WmAdmin
{
	public class CentralFileRoomClientDataCache: DataCache<(FileRoomGuid CentralFileRoomGuid, ClientGuid ClientGuid), CFR_ClientDataModel>
	{
		/// <summary>
		/// Keyed by the model's cfrguid; each list holds the models cached for that file room, in
		/// call order.
		/// </summary>
		private readonly Dictionary<Guid, List<CFR_ClientDataModel>> _centralFileRoomClientByCfrGuid = new Dictionary<Guid, List<CFR_ClientDataModel>>();

		/// <summary>
		/// The base cache key is the model's cfrguid and clientguid pair.
		/// </summary>
		public CentralFileRoomClientDataCache(Func<IDataQueries<(FileRoomGuid CentralFileRoomGuid, ClientGuid ClientGuid), CFR_ClientDataModel>> modelQueriesFactory, bool eagerLoad = false) :
			base(modelQueriesFactory, dm => (dm.cfrguid, dm.clientguid), eagerLoad)
		{
		}

		public override void Cache(CFR_ClientDataModel model)
		{
            try
            {
                if (!_centralFileRoomClientByCfrGuid.ContainsKey(model.cfrguid))
                    _centralFileRoomClientByCfrGuid[model.cfrguid] = new List<CFR_ClientDataModel>();

                // Appending never replaces, so one file room collects one entry per Cache call.
                _centralFileRoomClientByCfrGuid[model.cfrguid].Add(model);

                base.Cache(model);
            }
			catch (Exception e)
			{
				Log.Instance.LogError(e.Message, this);
				throw;
			}
		}

		public List<CFR_ClientDataModel> GetCentralFileRoomClient(FileRoomGuid binderGuid)
		{
            try
            {
                // The file room guid converts to the Guid key; a miss gives a new empty list
                // rather than null.
                if (!_centralFileRoomClientByCfrGuid.TryGetValue(binderGuid, out var centralFileRoomClient))
                    centralFileRoomClient = new List<CFR_ClientDataModel>();

                return centralFileRoomClient;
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
                // The grouping and the base cache are cleared together so a lookup never finds
                // models the base no longer holds.
                _centralFileRoomClientByCfrGuid.Clear();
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
