/*
 * Modal dialog for one conflict. It shows each field's local and remote value side by side in a
 * read-only grid, and three radio buttons let the user pick local, remote or undecided. The
 * ViewModel setter pushes the model's three flags into the buttons. Each button's CheckedChanged
 * handler clears the other two buttons and writes its own state back, so the flags keep following
 * the buttons.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.UI;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.UI.Features.Sync.Binder.ViewModel;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
  public partial class ConflictDetailView : GenericBaseFormView<IConflictDetailPresenter>, IConflictDetailView
  {
    private ConflictDetailViewModel _viewModel;

    [Tracing]
    public ConflictDetailViewModel ViewModel
    {
      get { return _viewModel; }
      // The backing field is assigned before any button changes because each Checked assignment
      // can fire a handler that writes into ViewModel. If several flags arrive true, the button
      // set last clears the others. For example, LocalWins and RemoteWins both true end with only
      // RemoteWins true.
      set
      {
        _viewModel = value;
        _localWinsRadioButton.Checked = ViewModel.LocalWins;
        _remoteWinsRadioButton.Checked = ViewModel.RemoteWins;
        _undecidedRadioButton.Checked = ViewModel.Undecided;

        _localFileroomNameLabel.Text = ViewModel.LocalFileRoomName;
        _remoteFileroomNameLabel.Text = ViewModel.RemoteFileRoomName;

        // The grid's three columns bind by name to Field, LocalFileRoomValue and
        // RemoteLocationValue on the items of Fields.
        _conflictGridControl.DataSource = ViewModel.Fields;
      }
    }

    [Tracing]
    public ConflictDetailView()
    {
        InitializeComponent();
    }

    [Tracing]
    private void _localWinsRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      // Unchecking the other two buttons fires their handlers, which write false into their own
      // flags, so at most one flag stays true.
      if (_localWinsRadioButton.Checked)
      {
        _remoteWinsRadioButton.Checked = false;
        _undecidedRadioButton.Checked = false;

      }

      ViewModel.LocalWins = _localWinsRadioButton.Checked;
    }

    [Tracing]
    private void _undecidedRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      if (_undecidedRadioButton.Checked)
      {
        _localWinsRadioButton.Checked = false;
        _remoteWinsRadioButton.Checked = false;
      }

      ViewModel.Undecided = _undecidedRadioButton.Checked;
    }

    [Tracing]
    private void _remoteWinsRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      if (_remoteWinsRadioButton.Checked)
      {
        _localWinsRadioButton.Checked = false;
        _undecidedRadioButton.Checked = false;
      }

      ViewModel.RemoteWins = _remoteWinsRadioButton.Checked;
    }

    [Tracing]
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region IConflictDetailView Members

    [Tracing]
    DialogResult IConflictDetailView.ShowDialog()
    {
      return this.ShowDialog();
    }

    #endregion
  }
}
