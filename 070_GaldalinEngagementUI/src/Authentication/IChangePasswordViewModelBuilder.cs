/*
 * Builds the change-password view model from a user id, a password and the password from the login
 * dialog.
 */
namespace Galdalin.Engagement.UI.Authentication
{
	public interface IChangePasswordViewModelBuilder
	{
		ChangePasswordViewModel SetupViewModel(string userId, string password, string passwordFromLoginDialog);
	}
}
