/*
 * Reads client rows, addresses, phones and contacts through separate data-query objects and turns
 * client and contact rows into entities via the entity factory. Each method forwards to one data
 * query, adding only entity creation, an empty-address fallback, a phone-row bit filter or
 * page-argument guards.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Data.Queries.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities.Queries
{
    internal class ClientEntityQueries : IClientEntityQueries, IEntityQueries<IClientEntity, ClientGuid>
    {
        private readonly IClientAddressDataQueries _addressDataQueries;
        private readonly IClientContactDataQueries _contactDataQueries;

        private readonly IClientDataQueries _dataQueries;
        private readonly IEntityFactory _entityFactory;
        private readonly IClientPhoneDataQueries _phoneDataQueries;


        public ClientEntityQueries(IClientDataQueries dataQueries, IClientAddressDataQueries addressDataQueries,
            IClientPhoneDataQueries phoneDataQueries, IClientContactDataQueries contactDataQueries,
            IEntityFactory entityFactory)
        {
            _dataQueries = dataQueries;
            _entityFactory = entityFactory;
            _addressDataQueries = addressDataQueries;
            _phoneDataQueries = phoneDataQueries;
            _contactDataQueries = contactDataQueries;
        }

        public List<IClientEntity> GetAll()
        {
            return _dataQueries.GetAll().Select(clientDataModel => _entityFactory.CreateClient(clientDataModel)).ToList();
        }

        public List<IClientEntity> GetAll(List<ClientGuid> keys)
        {
            return _dataQueries.GetAll(keys).Select(clientDataModel => _entityFactory.CreateClient(clientDataModel))
                .ToList();
        }

        public List<IClientEntity> GetAll(FileRoomGuid fileroomGuid)
        {
            return _dataQueries.GetAll(fileroomGuid).Select(cd => _entityFactory.CreateClient(cd)).ToList();
        }

        /// <summary>
        /// Builds the entity from the row that GetDataModel returns for the key.
        /// </summary>
        public IClientEntity Get(ClientGuid key)
        {
            return _entityFactory.CreateClient(GetDataModel(key));
        }


        public List<ClientGuid> GetAllKeys()
        {
            return _dataQueries.GetAllKeys();
        }

        public List<ClientGuid> GetPageKeys(int pageNumber, int pageSize)
        {
            // Page numbers start at 1. A page number or page size below 1 returns an empty list
            // without calling the data layer, so (0, 20) and (3, 0) both yield no keys.
            if (pageNumber < 1)
                return new List<ClientGuid>();

            if (pageSize < 1)
                return new List<ClientGuid>();

            return _dataQueries.GetPageKeys(pageNumber, pageSize);
        }

        public ClientDataModel GetDataModel(ClientGuid clientGuid)
        {
            return _dataQueries.Get(clientGuid);
        }

        public ClientAddressDataModel GetAddressDataModel(ClientGuid clientGuid)
        {
            // A missing address row is replaced by a new, empty model, so callers receive a
            // non-null object.
            return _addressDataQueries.Get(clientGuid) ?? new ClientAddressDataModel();
        }

        public List<ClientPhoneDataModel> GetPhoneDataModels(ClientGuid clientGuid)
        {
            // Drops rows whose dbflag has its lowest bit set: dbflag 3 gives 3 & 1 = 1 and is
            // excluded, while dbflag 2 gives 0 and is kept.
            return _phoneDataQueries.GetAll(clientGuid).Where(dm => (dm.dbflag & 1) != 1).ToList();
        }


        public List<IClientContactEntity> GetContacts(IClientEntity client)
        {
            // Each contact entity is created with the client entity passed in, which links the
            // contacts back to that client.
            return _contactDataQueries.GetAll(client.ClientGuid)
                .Select(dm => _entityFactory.CreateClientContact(dm, client)).ToList();
        }
    }
}
