/*
 * Reads client contact models keyed by a (client guid, contact guid) pair, either all contacts for
 * one client or a single contact by its ClientContactGuid alone.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface
        IClientContactDataQueries : IDataQueries<(ClientGuid clientGuid, ClientContactGuid clientContactGuid),
            ClientContactDataModel>
    {
        List<ClientContactDataModel> GetAll(ClientGuid clientGuid);
        ClientContactDataModel Get(ClientContactGuid clientContactGuid);
    }
}
