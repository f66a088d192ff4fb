/*
 * Lists BinConfiguration models for one server, which is identified by an int id rather than a
 * Guid.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System.Collections.Generic;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IBinConfigurationDataQueries
    {
        List<BinConfigurationDataModel> GetAll(int serverId);
    }
}
