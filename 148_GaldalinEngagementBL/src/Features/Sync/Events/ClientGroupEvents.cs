/*
 * Acts on only one of the sync's row events for client groups; the other handlers keep the empty
 * bodies from BaseEvents. Before an update, it reads the row from the side named by e.Source. If
 * the lowest bit of that row's dbflag is set, it passes the row's ClientGroupGuid to
 * CleanupDeletedClientGroup. Source rows go to the remote layer and destination rows to the local
 * one.
 */
#region Using Directives

using System;
using Galdalin.CommonLibrary.Infrastructure.Sync;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;

#endregion

namespace Galdalin.Engagement.BL.Features.Sync.Events {
	internal class ClientGroupEvents : BaseEvents, IEvents {
		#region Fields

		#region Private

		private readonly IWmAdminDataAccessLayer _localAdminDataAccessLayer;
		private readonly IWmAdminDataAccessLayer _remoteAdminDataAccessLayer;

		#endregion

		#endregion

		#region Constructors and Destructors

		public ClientGroupEvents(
			IWmAdminDataAccessLayer localAdminDataAccessLayer,
			IWmAdminDataAccessLayer remoteAdminDataAccessLayer ) {
			_localAdminDataAccessLayer = localAdminDataAccessLayer;
			_remoteAdminDataAccessLayer = remoteAdminDataAccessLayer;
		}

		#endregion

		#region Methods

		#region IEvents Implementation

		public override void BeforeRowUpdated( object sender, RowChangeEventArgs e ) {
			var eventRow = e.Source ? e.RowSource : e.RowDestination;
			// The unboxing casts throw unless dbflag holds a short and ClientGroupGuid holds a
			// Guid. For example, a dbflag of 3 triggers the cleanup and a dbflag of 2 does not.
			if ( ( ( short )eventRow[ "dbflag" ] & 1 ) == 1 ) {
				var clientGroupGuid = ( Guid )eventRow[ "ClientGroupGuid" ];
				if ( e.Source ) {
					_remoteAdminDataAccessLayer.CleanupDeletedClientGroup( clientGroupGuid );
				} else {
					_localAdminDataAccessLayer.CleanupDeletedClientGroup( clientGroupGuid );
				}
			}
		}
		#endregion
		#endregion
	}
}
