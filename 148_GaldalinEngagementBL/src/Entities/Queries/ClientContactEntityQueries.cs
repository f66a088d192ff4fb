/*
 * Reads a client contact's data model and its phone rows by ClientContactGuid, returning raw data
 * models rather than entities. The contact lookup passes straight through, while phone rows are
 * filtered on dbflag.
 */
using System.Collections.Generic;
using System.Linq;
using PostSharp.Extensibility;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    public class ClientContactEntityQueries : IClientContactEntityQueries
    {
        private readonly IClientContactDataQueries _contactDataQueries;
        private readonly IClientContactPhoneDataQueries _phoneDataQueries;

        public ClientContactEntityQueries(IClientContactDataQueries contactDataQueries,
            IClientContactPhoneDataQueries phoneDataQueries)
        {
            _contactDataQueries = contactDataQueries;
            _phoneDataQueries = phoneDataQueries;
        }

        public ClientContactDataModel GetDataModel(ClientContactGuid clientContactGuid)
        {
            return _contactDataQueries.Get(clientContactGuid);
        }

        public List<ClientContactPhoneDataModel> GetPhoneDataModels(ClientContactGuid clientContactGuid)
        {
            // Phone rows whose dbflag has its lowest bit set are excluded, so a row with dbflag 5
            // is dropped and one with dbflag 4 is kept.
            return _phoneDataQueries.GetAll(clientContactGuid).Where(dm => !((dm.dbflag & 1) == 1)).ToList();
        }
    }
}
