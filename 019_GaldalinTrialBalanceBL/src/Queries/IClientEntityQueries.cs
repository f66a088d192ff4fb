/*
 * Contract fetching a client's data model or entity by client GUID, and listing all clients of a
 * file room.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Queries
{
	public interface IClientEntityQueries
	{
		ClientDataModel GetDataModel(ClientGuid clientGuid);
		IClientEntity Get(ClientGuid clientGuid);
		List<IClientEntity> GetAllFileRoomClients(FileRoomGuid lfrGuid);
	}
}
