/*
 * Fetches one ClientContactAddress model by its address Guid, with no list or key queries.
 */
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using System;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    public interface IClientContactAddressDataQueries
    {
        ClientContactAddressDataModel Get(Guid addressGuid);
    }
}
