// The quick link activate updates dialog that QuickLinkActivateUpdatesOrchestrator shows: its source is not in the
// tree. It lists the binder's trial balances with their quick link status; clicking a status asks the presenter
// whether the switch may go ahead and, if so, has the presenter carry it out.
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Models.QuickLinkActivate;

namespace Galdalin.TrialBalance.UI.MVP.QuickLinkActivateUpdate
{
    public class QuickLinkActivateUpdatesView : QuickLinkActivateUpdatesView_Base, IQuickLinkActivateUpdatesView
    {
        private readonly DataGridView _grid = new DataGridView { Name = "_grid", Dock = DockStyle.Fill, AutoGenerateColumns = false, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true };
        private readonly Button _closeButton = new Button { Name = "_closeButton", Text = "Close", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };

        public QuickLinkActivateUpdatesView()
        {
            Text = "Activate Quick Link Updates";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(480, 300);
            _grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Status", DataPropertyName = "Status", HeaderText = "Active", Width = 60 });
            _grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "TrialBalanceDisplayName", DataPropertyName = "TrialBalanceDisplayName", HeaderText = "Trial Balance", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _grid.CellContentClick += Grid_CellContentClick;
            Controls.Add(_grid);
            Controls.Add(_closeButton);
            CancelButton = _closeButton;
        }

        public BindingList<QuickLinkActivateUpdatesViewModel> TrialBalanceDataSource
        {
            set { _grid.DataSource = value; }
        }

        private void Grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || _grid.Columns[e.ColumnIndex].Name != "Status") return;
            var viewModel = (QuickLinkActivateUpdatesViewModel)_grid.Rows[e.RowIndex].DataBoundItem;
            // The presenter answers true when the change is refused (and has put the status back).
            if (!_presenter.Handle_EditValueChanging(viewModel)) _presenter.Handle_EditValueChanged(viewModel);
            _grid.InvalidateRow(e.RowIndex);
        }
    }
}
