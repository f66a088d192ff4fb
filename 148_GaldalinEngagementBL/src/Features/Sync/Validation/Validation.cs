#region Using Directives

using System;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Requests;

#endregion

namespace Galdalin.Engagement.BL.Features.Sync.Validation {
	/// <summary>
	/// Each check throws a DisplayableException when it fails, so the sync is stopped with a
	/// message the user can be shown.
	/// </summary>
	public class Validation : IValidation {
		#region	IValidation Implementation
		/// <summary>
		/// Call the remote Knowledge Coach Utility and confirm that the application versions between the two machines is compatible.
		/// </summary>
		/// <param name="remoteComputerName"></param>
		public void ValidateApplicationVersion( string remoteComputerName ) {
			using ( var context = Context.Instance ) {
				// Send the request to the sync service
				var request = new ValidateApplicationVersionRequest {
					RemoteMachineName = remoteComputerName
				};

				// The request is handled synchronously here; its Result is read right after this
				// call returns.
				context.RequestSink.Handle( request );

				// Check the result.
				if ( !request.Result.Success ) throw new DisplayableException( Resources.ApplicationVersionNotValid );
			}
		}
		/// <summary>
		/// Confirm that the application version and database versions are compatible.
		/// </summary>
		/// <param name="dataAccessLayer"></param>
		public void ValidateDatabaseVersion( IWmAdminDataAccessLayer dataAccessLayer ) {
			// Any failure from either check, whatever its type, is reported as one version
			// mismatch, so the original exception is not passed on.
			try
			{
				// Check the application versions against the database and vice versa
				dataAccessLayer.CheckApplicationVersionAgainstDatabase();

				// Both directions are checked: the application must accept the database and the
				// database must accept the application.
				dataAccessLayer.CheckDatabaseVersionAgainstApplication();
			}
			catch ( Exception )
			{
				throw new DisplayableException( Resources.DatabaseVersionNotValid );
			}
		}
		/// <summary>
		/// Confirm that the application version and database versions are compatible.
		/// </summary>
		/// <param name="dataAccessLayer"></param>
		public void ValidateDatabaseVersion( IWmBinDataAccessLayer dataAccessLayer )
		{
			// Same checks as the admin overload, run against a binder database.
			try
			{
				// Check the application versions against the database and vice versa
				dataAccessLayer.CheckApplicationVersionAgainstDatabase();

				dataAccessLayer.CheckDatabaseVersionAgainstApplication();
			}
			catch ( Exception )
			{
				throw new DisplayableException( Resources.DatabaseVersionNotValid );
			}
		}
		/// <summary>
		/// Confirm that the product for both databases it the same
		/// </summary>
		/// <param name="dataAccessLayer1"></param>
		/// <param name="dataAccessLayer2"></param>
		public void ValidateDatabaseProduct(IWmAdminDataAccessLayer dataAccessLayer1, IWmAdminDataAccessLayer dataAccessLayer2)
		{
			var product1 = dataAccessLayer1.GetProduct();
			var product2 = dataAccessLayer2.GetProduct();

			// Products are compared with the != operator, so a difference in case or spacing
			// counts as a mismatch.
			if (product1 != product2) {
				throw new DisplayableException( Resources.DatabaseProductNotValid );
			}
		}
		/// <summary>
		/// Confirm that the firm for both CFRs are the same.
		/// </summary>
		/// <param name="dataAccessLayer1"></param>
		/// <param name="dataAccessLayer2"></param>
		/// <param name="skipIfNoFirmFound">
		///	If a CFR does not have any firms, then SyncContext().Source and SyncContext().Destination will always be set to null
		///	and this function will break. For example, in the case where a CFR that was previously registered and then downloaded to another machine without
		///	registering.
		/// </param>
		public void ValidateFirm( IWmAdminDataAccessLayer dataAccessLayer1, IWmAdminDataAccessLayer dataAccessLayer2, bool skipIfNoFirmFound = false ) {
			var firmGuid1 = dataAccessLayer1.GetFirmGuid();
			var firmGuid2 = dataAccessLayer2.GetFirmGuid();

			// Only the first database is tested for an empty firm; when it has none and skipping
			// is allowed, the check passes whatever the second one holds.
			if (firmGuid1 == Guid.Empty && skipIfNoFirmFound) return;

			// With skipping off, two databases that both lack a firm have equal empty Guids and
			// pass.
			if (firmGuid1 != firmGuid2) {
				throw new DisplayableException( Resources.LoginFirmMismatch );
			}
		}
		#endregion
	}
}
