/*
 * Reads client phone models keyed by a (client guid, phone guid) pair, or the phones of one client
 * as a list.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IClientPhoneDataQueries : IDataQueries<(ClientGuid clientGuid, Guid phoneGuid), ClientPhoneDataModel>
    {
        List<ClientPhoneDataModel> GetAll(ClientGuid clientGuid);
    }
}
