/*
 * Reads ClientAddress models keyed by a (client guid, address guid) pair; Get takes only a
 * ClientGuid, and its parameter is named clientAddressGuid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IClientAddressDataQueries : IDataQueries<(ClientGuid ClientGuid, Guid ClientAddressGuid), ClientAddressDataModel>
    {
        ClientAddressDataModel Get(ClientGuid clientAddressGuid);
    }
}
