/*
 * Lists Client_ClientGroup models matching a ClientGuid and a plain Guid for the client group,
 * passed together.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IClient_ClientGroupDataQueries
    {
        List<Client_ClientGroupDataModel> GetAll(ClientGuid clientGuid, Guid clientGroupGuid);
    }
}
