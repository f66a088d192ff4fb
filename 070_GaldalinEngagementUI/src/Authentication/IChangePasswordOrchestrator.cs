/*
 * Runs the change-password flow and exposes whether it succeeded.
 */
namespace Galdalin.Engagement.UI.Authentication
{
	public interface IChangePasswordOrchestrator
	{
		void Run();
		bool Success { get; }
	}
}
