/*
 * Login presenter: attach a view, show, refresh, submit credentials, launch a password change with
 * a reason, and report success.
 */
namespace Galdalin.Engagement.UI.CommonLogin
{
	public interface ICommonLoginPresenter
	{
		void Refresh();
		void ShowView();
		void Attach(ICommonLoginView view);
		void LaunchChangePassword(string launchReason);
		void SubmitAuthentication();
		bool Success { get; }
	}
}
