/*
 * Disposable message dialog that takes its view model and its presenter through Attach overloads,
 * then binds, shows and closes.
 */
using System;

namespace Galdalin.Engagement.UI.DoubleClickCFRBinderMessage
{
	public interface IDoubleClickCfrBinderMessageView : IDisposable
	{
		void DataBind();
		void Attach(DoubleClickCfrBinderMessageViewModel viewModel);
		void Attach(IDoubleClickCfrBinderMessagePresenter presenter);
		void ShowDialog();
		void Close();
	}
}
