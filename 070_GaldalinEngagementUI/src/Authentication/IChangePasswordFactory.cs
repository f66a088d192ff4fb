/*
 * Creates the change-password pieces: an orchestrator and a presenter from the same user id,
 * password and launch reason, plus the view and a result translator.
 */
namespace Galdalin.Engagement.UI.Authentication
{
	public interface IChangePasswordFactory
	{
		IChangePasswordOrchestrator NewOrchestrator(string userId, string password, string launchReason);
		IChangePasswordPresenter NewPresenter(string userId, string password, string launchReason);
		IChangePasswordView NewView();
		IAuthenticationResultsTranslator GetAuthenticationResultTranslator();
	}
}
