/*
 * Internal conflict detail dialog with a settable view model; ShowDialog returns a DialogResult
 * for the caller to check.
 */
using System;
using System.Windows.Forms;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
	internal interface IConflictDetailView : IDisposable
	{
		void AttachToPresenter(IConflictDetailPresenter presenter);
		DialogResult ShowDialog();

		ConflictDetailViewModel ViewModel { get; set; }
	}
}
