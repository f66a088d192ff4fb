/*
 * Internal disposable conflict list dialog with a settable view model and a read-only selected
 * conflict; ShowDialog takes an owner window.
 */
using System;
using System.Windows.Forms;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
	internal interface IConflictView : IDisposable
	{
		ConflictViewModel ViewModel { get; set; }
		ConflictListItemViewModel SelectedConflict { get; }
		void AttachToPresenter(IConflictPresenter presenter);

		DialogResult ShowDialog(IWin32Window owner);

		void RefreshView();
	}
}
