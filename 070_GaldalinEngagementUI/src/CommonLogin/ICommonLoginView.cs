/*
 * Disposable login view that takes its presenter and its view model through two Attach overloads,
 * then binds, shows and sets focus.
 */
using System;

namespace Galdalin.Engagement.UI.CommonLogin
{
	public interface ICommonLoginView : IDisposable
	{
		void Attach(ICommonLoginPresenter presenter);
		void Attach(CommonLoginViewModel viewModel);
		void DataBind();
		void ShowDialog();
		void Close();
		void SetInitialFocus();
	}
}
