/*
 * Maps a sync table name to the handler for that table's row changes and creates a new handler on
 * every call, falling back to the base factory for names it does not list. All handlers built here
 * share the Parameters instance given to the constructor. The bin data access layers are settable
 * properties read at each CreateEvents call, so they must be assigned first; until then the Binder
 * and Doc handlers receive null.
 */
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Events
{
    public class EventFactory : global::Galdalin.Engagement.BL.Features.Sync.Events.EventFactory, IEventFactory
    {
        public IWmBinDataAccessLayer LocalBinDataAccessLayer { get; set; }
        public IWmBinDataAccessLayer RemoteBinDataAccessLayer { get; set; }

        #region Constructors and Destructors
        public EventFactory(IWmAdminDataAccessLayer localAdminDataAccessLayer,
                                        IWmAdminDataAccessLayer remoteAdminDataAccessLayer,
                                        Parameters parameters) : base(localAdminDataAccessLayer, remoteAdminDataAccessLayer)
        {
            _localAdminDataAccessLayer = localAdminDataAccessLayer;
            _remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
            _parameters = parameters;
        }
        #endregion

        #region Public Methods

        public override IEvents CreateEvents(string tableName)
        {

            // Matching is exact and case-sensitive; DocNote and TabNote both get a NoteEvents, and
            // any other name, null included, goes to the base factory.
            switch (tableName)
            {
                case "Binder":
                    return new BinderEvents(_localAdminDataAccessLayer, _remoteAdminDataAccessLayer, LocalBinDataAccessLayer,
                                            RemoteBinDataAccessLayer, _parameters);
                case "Binder:DestCfr":
                    return new BinderDestCfrEvents(_parameters);
                case "Doc":
                    return new DocEvents(LocalBinDataAccessLayer, RemoteBinDataAccessLayer, _parameters);
                case "DocNote":
                case "TabNote":
                    return new NoteEvents();
                default:
                    return base.CreateEvents(tableName);
            }
        }
        #endregion
        #region Protected Members
        protected readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
        protected readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;
        protected readonly Parameters _parameters;
        #endregion

    }
}
