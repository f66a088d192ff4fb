/*
 * Reads contact phone models keyed by a (contact guid, phone guid) pair, or the phones of one
 * contact; the client guid is not part of this key.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface
        IClientContactPhoneDataQueries : IDataQueries<(ClientContactGuid clientContactGuid, Guid clientContactPhoneGuid),
            ClientContactPhoneDataModel>
    {
        List<ClientContactPhoneDataModel> GetAll(ClientContactGuid clientContactGuid);
    }
}
