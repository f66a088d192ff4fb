/*
 * Chooses the event handlers for each table during a binder move. "Doc" rows get binder document
 * events built from the bin data access layers and the move parameters. Every other table uses the
 * inherited factory, which is built from the two admin layers.
 */
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Binder;

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events
{
    public class EventFactory : Galdalin.Engagement.BL.Features.Sync.Events.EventFactory, IEventFactory
    {
        protected readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
        protected readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;

        /// <summary>
        /// Set these before CreateEvents is called for "Doc". The constructor leaves them
        /// unassigned, so without them null is handed to DocEvents.
        /// </summary>
        public IWmBinDataAccessLayer LocalBinDataAccessLayer { get; set; }
        public IWmBinDataAccessLayer RemoteBinDataAccessLayer { get; set; }
        protected readonly Parameters _parameters;

        public EventFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer, IWmAdminDataAccessLayer remoteAdminDataAccessLayer, Parameters parameters)
            : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer)
        {
            _localAdminDataAccessLayer = localAdminDataAccessLayer;
            _remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
            _parameters = parameters;
        }

        public override IEvents CreateEvents(string tableName)
        {
            switch (tableName)
            {
                case "Doc":
                    return new Binder.Events.DocEvents(LocalBinDataAccessLayer, RemoteBinDataAccessLayer, _parameters);
                default:
                    // Other table names get the base events, which see only the admin data access
                    // layers.
                    return base.CreateEvents(tableName);
            }
        }
    }
}
