/*
 * Shows sync conflicts in a grid bound to the view model's Conflicts list, where each row is
 * marked local wins, remote wins or undecided. Three radio buttons apply one choice to every row
 * at once. OK, Cancel, closing and view details are passed to the presenter, which can keep the
 * dialog open.
 */
using System;
using System.Windows.Forms;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;
using Galdalin.Engagement.UI.Presentation;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary.HTML5Help;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
	public partial class ConflictView : GenericBaseFormView<IConflictPresenter>, IConflictView
	{
		#region Properties

		private ConflictViewModel _viewModel;
		public ConflictViewModel ViewModel
		{
			get { return _viewModel; }
			// The setter needs a non-null value because it reads RemoteName. It relabels the
			// remote radio button and column with that name, moves the undecided button 6 pixels
			// past the remote button's right edge, and binds the grid to Conflicts.
			set
			{
				_viewModel = value;
				_remoteWinsRadioButton.Text = ViewModel.RemoteName + " wins";
				_undecidedRadioButton.Left = _remoteWinsRadioButton.Right + 6;
				remoteWinsColumn.Caption = ViewModel.RemoteName + " wins";
				_conflictGridControl.DataSource = ViewModel.Conflicts;
			}
		}

		public ConflictListItemViewModel SelectedConflict
		{
			get
			{
				// Returns null when no row has focus or the focused row is not a
				// ConflictListItemViewModel.
				return _conflictGridView.GetFocusedRow() as ConflictListItemViewModel;
			}
		}
		#endregion

		#region Construction

		public ConflictView()
		{
			InitializeComponent();
		}
		#endregion

		#region Methods

		public void RefreshView()
		{
			_conflictGridControl.RefreshDataSource();
		}
		#endregion

		#region Events

		private void LocalWinsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			// CheckedChanged also fires on uncheck, so only the newly checked button acts. The
			// refresh is needed because rows are changed in the list behind the grid.
			if(_localWinsRadioButton.Checked)
			{
				_remoteWinsRadioButton.Checked = false;
				_undecidedRadioButton.Checked = false;
				ViewModel.Conflicts.ForEach((c) => c.LocalWins = true);
				_conflictGridControl.RefreshDataSource();
			}
		}

		private void RemoteWinsRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if(_remoteWinsRadioButton.Checked)
			{
				_localWinsRadioButton.Checked = false;
				_undecidedRadioButton.Checked = false;
				ViewModel.Conflicts.ForEach((c) => c.RemoteWins = true);
				_conflictGridControl.RefreshDataSource();
			}
		}

		private void UndecidedRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			if(_undecidedRadioButton.Checked)
			{
				_localWinsRadioButton.Checked = false;
				_remoteWinsRadioButton.Checked = false;
				ViewModel.Conflicts.ForEach((c) => c.Undecided = true);
				_conflictGridControl.RefreshDataSource();
			}
		}

		private void Form_HelpRequested(object sender, HelpEventArgs e)
		{
			Html5Help.GetHelpTopic(ChmHelper.EeMainChmPath, 174);
		}

		private void HelpButton_Click(object sender, EventArgs e)
		{
			Html5Help.GetHelpTopic(ChmHelper.EeMainChmPath, 174);
		}

		private void ViewDetailsButton_Click(object sender, EventArgs e)
	 	{
			_presenter.HandleViewDetails();
		}

		private void OkButton_Click(object sender, EventArgs e)
		{
			// okButton has DialogResult OK, so the form would close. Setting None keeps it open
			// when the presenter rejects the choices.
			if (!_presenter.HandleOk())
			{
				DialogResult = DialogResult.None;
			}
		}

		private void RepositoryItemCheckEdit_CheckedChanged(object sender, EventArgs e)
		{
			// Posts the checkbox value to the row at once, instead of when the cell loses focus.
			_conflictGridControl.MainView.PostEditor();
		}
		#endregion

		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Any close other than OK asks the presenter, and a false result cancels the close.
			if (DialogResult != DialogResult.OK)
			{
				e.Cancel = !_presenter.HandleCancel();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		System.Windows.Forms.DialogResult IConflictView.ShowDialog(IWin32Window owner)
		{
			return this.ShowDialog(owner);
		}
	}
}
