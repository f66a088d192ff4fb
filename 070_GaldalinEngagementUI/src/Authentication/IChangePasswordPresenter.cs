/*
 * Change-password presenter: refresh, show, submit, attach a view, report success.
 */
namespace Galdalin.Engagement.UI.Authentication
{
	public interface IChangePasswordPresenter
	{
		void Refresh();
		void ShowView();
		void SubmitChanges();
		void Attach(IChangePasswordView view);
		bool Success { get; }
	}
}
