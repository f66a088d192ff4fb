// The admin view's bulk edit dialog and its presenter (their source is not in the tree; they follow
// IAdminViewBulkEditView, IAdminViewBulkEditPresenter and AdminViewBulkEditOrchestrator): the dialog lists the view
// model's rows with a check box each; OK runs the bulk action on the checked rows and closes the dialog when it
// succeeds.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels;

namespace Galdalin.Engagement.UI.AdminView.BulkEdit
{
    public class AdminViewBulkEditPresenter : IAdminViewBulkEditPresenter
    {
        private readonly IAdminViewBulkEditView _view;
        private readonly IAdminViewBulkEditViewModel _viewModel;

        public AdminViewBulkEditPresenter(IAdminViewBulkEditView view, IAdminViewBulkEditViewModel viewModel)
        {
            _view = view;
            _viewModel = viewModel;
        }

        public void RefreshView()
        {
            _view.FormTitle = _viewModel.FormTitle;
            _view.FormText = _viewModel.FormText;
            _view.ColumnCaptions = _viewModel.ColumnCaptions;
            _view.RowViewModels = _viewModel.RowViewModels;
        }

        public bool ProcessBulkEdit(List<IAdminViewBulkEditRowViewModel> viewRows)
        {
            // Only checked rows are passed, and the list may be empty. The result decides whether
            // the dialog closes.
            return _viewModel.ExecuteBulkAction(viewRows.Where(r => r.IsSelected).ToList());
        }
    }

    public class AdminViewBulkEditView : Form, IAdminViewBulkEditView
    {
        private readonly Label _text = new Label { Dock = DockStyle.Top, Height = 40 };
        private readonly CheckedListBox _rows = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly Button _ok = new Button { Text = "OK" };
        private readonly Button _cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
        private List<IAdminViewBulkEditRowViewModel> _rowViewModels = new List<IAdminViewBulkEditRowViewModel>();
        private IAdminViewBulkEditPresenter _presenter;

        public AdminViewBulkEditView()
        {
            ClientSize = new Size(400, 360);
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { _cancel, _ok });
            Controls.Add(_rows);
            Controls.Add(_text);
            Controls.Add(buttons);
            AcceptButton = _ok;
            CancelButton = _cancel;
            // ItemCheck fires before the check state changes, so e.NewValue is used. e.Index
            // matches _rowViewModels because the setter adds items in list order.
            _rows.ItemCheck += (s, e) => _rowViewModels[e.Index].IsSelected = e.NewValue == CheckState.Checked;
            // On failure the dialog stays open. A presenter must be attached before OK is clicked.
            _ok.Click += (s, e) => { if (_presenter.ProcessBulkEdit(_rowViewModels)) { DialogResult = DialogResult.OK; Close(); } };
        }

        public string FormTitle { set { Text = value; } }
        public string FormText { set { _text.Text = value; } }
        /// <summary>
        /// Kept only in Tag. The list box shows a single text per row.
        /// </summary>
        public List<string> ColumnCaptions { set { _rows.Tag = value; } }

        public List<IAdminViewBulkEditRowViewModel> RowViewModels
        {
            get { return _rowViewModels; }
            set
            {
                // Null becomes an empty list, so the ItemCheck lookup and ProcessBulkEdit always
                // have a list to work on.
                _rowViewModels = value ?? new List<IAdminViewBulkEditRowViewModel>();
                _rows.Items.Clear();
                foreach (var row in _rowViewModels) _rows.Items.Add(row.DisplayText, row.IsSelected);
            }
        }

        public void AttachToPresenter(IAdminViewBulkEditPresenter presenter)
        {
            _presenter = presenter;
        }
    }
}
