/*
 * Starts the client migration review flow; Run takes no input and returns nothing.
 */
namespace Galdalin.Engagement.UI.DataMigration.Client.Review
{
	public interface IClientMigrateOrchestrator
	{
		void Run();
	}
}
