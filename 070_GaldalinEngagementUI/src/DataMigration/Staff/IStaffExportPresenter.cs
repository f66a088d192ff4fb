/*
 * Refreshes and runs the staff export, and switches grid presenters by name.
 */
namespace Galdalin.Engagement.UI.DataMigration.Staff
{
	public interface IStaffExportPresenter
	{
		void RefreshView();
		void ExportStaff();
		void ChangeGridPresenter(string newPresenterName);
	}
}
