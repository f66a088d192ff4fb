/*
 * Password rules presenter: attach a view, refresh, show and submit changes.
 */
namespace Galdalin.Engagement.UI.PasswordRules
{
	public interface IPasswordRulesPresenter
	{
		void Refresh();
		void ShowView();
		void Attach(IPasswordRulesView view);
		void SubmitChanges();
	}
}
