/*
 * Fetches one client group by its Guid, or a list through a GetAll that takes the same kind of
 * Guid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IClientGroupDataQueries
    {
        ClientGroupDataModel Get(Guid clientGroupGuid);
        List<ClientGroupDataModel> GetAll(Guid clientGroupGuid);
    }
}
