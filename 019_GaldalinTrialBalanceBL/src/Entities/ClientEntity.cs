/*
 * Represents a client identified by a ClientGuid and exposes its name and index from a
 * ClientDataModel. The model is either handed in at construction through Initialize, or obtained
 * through the DataModel accessor, which gives SemiEagerProperty.Get a factory that asks the
 * injected queries object for the model by this entity's Guid.
 */
using System;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL.Entities
{
    #region Traits

    public partial class ClientEntity : Galdalin.CommonLibrary.Infrastructure.LazyEntity<ClientGuid>, IClientEntity
    {
        #region Persistent Properties

        #region DataModel

        /// <summary>
        /// Holds the client data model, either given up front or produced by the factory passed in
        /// the DataModel getter.
        /// </summary>
        private readonly SemiEagerProperty<ClientDataModel> _dataModel = new SemiEagerProperty<ClientDataModel>();

        #endregion //DataModel

        #endregion //Persistent Properties

        #region Queries

        private readonly BL.Queries.IClientEntityQueries _entityQueries;

        #endregion //Queries
    }

    #endregion //Traits

    #region Construction

    public partial class ClientEntity
    {
        private ClientEntity()
        {
        }

        public ClientEntity(ClientGuid clientGuid, BL.Queries.IClientEntityQueries entityQueries)
            : base(clientGuid)
        {
            _entityQueries = entityQueries;
        }

        /// <summary>
        /// The entity key is read from the model's clientguid, so a null dataModel fails in the
        /// base call before anything is stored.
        /// </summary>
        public ClientEntity(ClientDataModel dataModel, BL.Queries.IClientEntityQueries clientQueries)
            : base((ClientGuid)dataModel.clientguid)
        {
            _dataModel.Initialize(dataModel);
            _entityQueries = clientQueries;
        }
    }

    #endregion //Construction

    #region Properties

    public partial class ClientEntity
    {
        #region DataModel Access

        private ClientDataModel DataModel
        {
            get
            {
                // The lambda reads _entityQueries at call time, so an entity built without queries
                // cannot use this factory.
                return _dataModel.Get(() => _entityQueries.GetDataModel(Guid));
            }
        }

        #endregion //DataModel Access

        #region IClientEntity Implemenation

        public string Name
        {
            get { return DataModel.name; }
        }
        public string Index
        {
            get { return DataModel.clientid; }
        }
        /// <summary>
        /// Returns the key the base LazyEntity was constructed with, with no lookup in the data
        /// model.
        /// </summary>
        public ClientGuid ClientGuid
        {
            get { return Guid; }
        }
        #endregion //IClientEntity Implemenation
    }

    #endregion //Properties
}
