/*
 * Runs the common login flow and exposes whether it succeeded.
 */
namespace Galdalin.Engagement.UI.CommonLogin
{
	public interface ICommonLoginOrchestrator
	{
		void Run();
		bool Success { get; }
	}
}
