using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Galdalin.Engagement.UI.BinderContentView
{
	/// <summary>
	/// Window for binder contents; it keeps the expanded state of tabs across refreshes.
	/// </summary>
	public interface IBinderContentViewerView : IDisposable
	{
		void Attach(IBinderContentViewPresenter presenter);
		void ShowDialog();

		/// <summary>
		/// The current view model for this view.  Setting the value will apply the view model to the form
		/// </summary>
		BinderContentViewerViewModel ViewModel { get; set; }

		void BindViewModel(BinderContentViewerViewModel viewModel);
		object GetViewModelFrom(TreeListNode node);
		/// <summary>
		/// Native window handle, used as the owner for child dialogs.
		/// </summary>
		nint GetHandle();
		/// <summary>
		/// Read the expanded tabs before rebuilding the tree, then pass them to SetExpandedTabs so
		/// they stay open.
		/// </summary>
		List<TabViewModel> GetExpandedTabs();
		void SetExpandedTabs(List<TabViewModel> expanded);
	}
}
