/*
 * Disposable change-password view that attaches to its presenter, binds and sets a view model,
 * exposes ShowDialog and Close, and toggles the change action.
 */
using System;

namespace Galdalin.Engagement.UI.Authentication
{
	public interface IChangePasswordView : IDisposable
	{
		void Attach(IChangePasswordPresenter presenter);
		void DataBind();
		void ShowDialog();
		void EnableChangePassword(bool enable);
		void Close();
		void Set(ChangePasswordViewModel viewModel);
	}
}
