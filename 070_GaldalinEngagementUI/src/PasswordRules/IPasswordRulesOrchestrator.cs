/*
 * Starts the password rules flow; Run takes no input.
 */
namespace Galdalin.Engagement.UI.PasswordRules
{
	public interface IPasswordRulesOrchestrator
	{
		void Run();
	}
}
