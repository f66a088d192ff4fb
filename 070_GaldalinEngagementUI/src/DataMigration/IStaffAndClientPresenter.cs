/*
 * Handlers for the staff-and-client screen: staff and client diagnostics, import, staff and client
 * migration, and migration status checks.
 */
namespace Galdalin.Engagement.UI.DataMigration
{
	public interface IStaffAndClientPresenter
	{
		void HandleOnStaffDiagnostics();
		void HandleOnClientDiagnistics();
		void HandleOnImportData();
		void HandleOnMigrateData();
		void HandleOnMigrateClientData();
		void HandleOnCheckMigrationStatus();
	}
}
