/*
 * Declares client reads: one client by its own guid, or all clients of a file room.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public interface IClientDataQueries
    {
        ClientDataModel Get(ClientGuid id);

        List<ClientDataModel> GetAll(FileRoomGuid lfrGuid);

    }
}
