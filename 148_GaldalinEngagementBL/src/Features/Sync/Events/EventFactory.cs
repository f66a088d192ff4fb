/*
 * Builds per-table sync event handlers and gives each one the same local and remote admin data
 * access layers. Only "ClientGroup" gets a handler, and every call creates a new
 * ClientGroupEvents.
 */
#region Using Directives

using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

#endregion

namespace Galdalin.Engagement.BL.Features.Sync.Events {
	public class EventFactory : IEventFactory {
		readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
		readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;

		public EventFactory(
			IWmAdminDataAccessLayer localAdminDataAccessLayer,
			IWmAdminDataAccessLayer remoteAdminDataAccessLayer ) {
			_localAdminDataAccessLayer = localAdminDataAccessLayer;
			_remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
		}

		#region Implementation of IEventFactory

		public virtual IEvents CreateEvents( string tableName ) {
			switch ( tableName ) {
				case "ClientGroup":
					return new ClientGroupEvents( _localAdminDataAccessLayer, _remoteAdminDataAccessLayer );
				// Any other name, including null, returns null instead of throwing.
				default:
					return null;
			}
		}
		#endregion
	}
}
