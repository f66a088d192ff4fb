/*
 * Wraps one client group record, exposing its fields as read-only properties that each read
 * through a cached data model. One constructor takes only the key, and the record comes from the
 * queries object; the other seeds the cache with a supplied data model. Both constructors pass the
 * base class its key.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class ClientGroupEntity : LazyEntity<ClientGuid>, IClientGroupEntity
    {
        private readonly SemiEagerProperty<ClientGroupDataModel> _dataModel =
            new SemiEagerProperty<ClientGroupDataModel>();

        private readonly IClientGroupEntityQueries _entityQueries;

        public ClientGroupEntity(ClientGuid clientGuid, IClientGroupEntityQueries entityQueries) : base(clientGuid)
        {
            _entityQueries = entityQueries;
        }

        /// <summary>
        /// The base key is the model's ClientGroupGuid cast to ClientGuid, so a null dataModel
        /// throws here before the cache is seeded.
        /// </summary>
        public ClientGroupEntity(ClientGroupDataModel dataModel, IClientGroupEntityQueries clientQueries) : base(
            (ClientGuid) dataModel.ClientGroupGuid)
        {
            _dataModel.Initialize(dataModel);
            _entityQueries = clientQueries;
        }

        private ClientGroupDataModel DataModel
        {
            // The factory fetches by the base Guid, the same key either constructor set.
            get { return _dataModel.Get(() => _entityQueries.GetDataModel(Guid)); }
        }


        public ClientGroupGuid Id
        {
            // Reads from the data model rather than the base Guid.
            get { return (ClientGroupGuid) DataModel.ClientGroupGuid; ; }
        }

        public string Name
        {
            get { return DataModel.Name; }
        }

        public string Description
        {
            get { return DataModel.Description; }
        }

        public DateTime LastChangedDate
        {
            get { return DataModel.lastchangeddate; }
        }
    }
}
