/*
 * Presenter that refreshes the client export view and runs the client export.
 */
namespace Galdalin.Engagement.UI.DataMigration.Client
{
	public interface IClientExportPresenter
	{
		void RefreshView();
		void ExportClients();
	}
}
