/*
 * Starts the data import flow; Run takes no input and returns nothing.
 */
namespace Galdalin.Engagement.UI.DataMigration.Import
{
	public interface IImportDataOrchestrator
	{
		void Run();
	}
}
