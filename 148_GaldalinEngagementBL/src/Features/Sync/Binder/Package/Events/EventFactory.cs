/*
 * Replaces only the Binder table handler with the package variant, passing it the admin layers,
 * bin layer properties and Parameters held by the base factory. Every other table name,
 * Binder:DestCfr included, is resolved by the base factory.
 */
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events
{
    public class EventFactory : Binder.Events.EventFactory, IEventFactory
    {

        #region Constructors and Destructors
        public EventFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer,
            IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Parameters parameters)
            : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters)
        {
            _packageParameters = parameters;
        }
        #endregion

        #region Public Methods

        public override IEvents CreateEvents(string tableName)
        {
            // As in the base, LocalBinDataAccessLayer and RemoteBinDataAccessLayer are read at
            // call time and must be assigned beforehand.
            return tableName == "Binder"
                    ? (IEvents) new BinderEvents(_localAdminDataAccessLayer, _remoteAdminDataAccessLayer, LocalBinDataAccessLayer,
                                                 RemoteBinDataAccessLayer, _packageParameters)
                    : base.CreateEvents(tableName);
        }
        #endregion
        #region Private Members
        private readonly Parameters _packageParameters;
        #endregion

    }
}
