// FormCfrBinderCleanUp: the clean-up window that CfrBinderCleanUp and CfrBinderCleanUpViewData drive; its source is
// not in the tree. Holds the members they call: the problem binder grid (Bid, index, name; the checked rows are the
// selection), the diagnosis and user action boxes, the sync confirmation check box and the clean-up button, whose
// clicks go to the CfrBinderCleanUp it creates.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CFRBinderCleanUp.BL.Entity;

namespace CFRBinderCleanUp.UI
{
    public class FormCfrBinderCleanUp : Form
    {
        private readonly DataGridView dgvProblemBinders = new DataGridView { Dock = DockStyle.Top, Height = 200, AllowUserToAddRows = false, RowHeadersVisible = false };
        private readonly RichTextBox rtbDiagnosis = new RichTextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly TextBox txtUserActionItem = new TextBox { Dock = DockStyle.Bottom, Height = 80, Multiline = true, ReadOnly = true };
        private readonly CheckBox chkConfirmSync = new CheckBox { Dock = DockStyle.Bottom, AutoSize = true };
        private readonly Button btnCleanUp = new Button { Text = "Clean Up", Dock = DockStyle.Right };
        private readonly Button btnCancel = new Button { Text = "Cancel", Dock = DockStyle.Right };
        private readonly Button btnRefresh = new Button { Text = "Scan", Dock = DockStyle.Left };
        private List<ProblemBinder> _problemBinders = new List<ProblemBinder>();

        public BL.CfrBinderCleanUp CfrBinderCleanUp { get; }

        public FormCfrBinderCleanUp()
        {
            Text = "CFR Binder Clean Up";
            ClientSize = new Size(640, 520);
            dgvProblemBinders.Columns.Add(new DataGridViewCheckBoxColumn { Name = "Selected", HeaderText = "" });
            dgvProblemBinders.Columns.Add(new DataGridViewTextBoxColumn { Name = "Bid", HeaderText = "Bid", ReadOnly = true });
            dgvProblemBinders.Columns.Add(new DataGridViewTextBoxColumn { Name = "Index", HeaderText = "Index", ReadOnly = true });
            dgvProblemBinders.Columns.Add(new DataGridViewTextBoxColumn { Name = "Name", HeaderText = "Name", ReadOnly = true });
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            buttons.Controls.AddRange(new Control[] { btnRefresh, btnCancel, btnCleanUp });
            // The Fill box is added first so that it takes only the space the docked controls
            // after it leave free.
            Controls.AddRange(new Control[] { rtbDiagnosis, txtUserActionItem, chkConfirmSync, buttons, dgvProblemBinders });

            // The controller is created before the handlers below, because they call it through
            // this property.
            CfrBinderCleanUp = new BL.CfrBinderCleanUp(this);
            btnCleanUp.Click += (s, e) => CfrBinderCleanUp.HandleCleanUpButtonClick();
            btnCancel.Click += (s, e) => CfrBinderCleanUp.HandleCancelButtonClick();
            btnRefresh.Click += (s, e) => CfrBinderCleanUp.RefreshProblemBindersView();
            chkConfirmSync.CheckedChanged += (s, e) => CfrBinderCleanUp.HandleSyncConfirmationChange(chkConfirmSync.Checked);
            // A check box cell only commits its value when the cell loses focus. Committing while
            // the cell is dirty makes CellValueChanged fire on each click.
            dgvProblemBinders.CurrentCellDirtyStateChanged += (s, e) => dgvProblemBinders.CommitEdit(DataGridViewDataErrorContexts.Commit);
            // The clean-up button is enabled only while at least one row is checked.
            dgvProblemBinders.CellValueChanged += (s, e) => EnableDisableCleanUpButton(GetSelectedBids().Any());
        }

        public List<string> GetSelectedBids()
        {
            // true.Equals also rejects null, so rows whose check cell was never set are never
            // counted.
            return dgvProblemBinders.Rows.Cast<DataGridViewRow>().Where(r => true.Equals(r.Cells["Selected"].Value))
                .Select(r => (string)r.Cells["Bid"].Value).ToList();
        }

        public void ClearProblemBinderSelection()
        {
            // Each assignment raises CellValueChanged, so the clean-up button ends up disabled.
            foreach (DataGridViewRow row in dgvProblemBinders.Rows)
                row.Cells["Selected"].Value = false;
        }

        public void EnableDisableProblemBindersSelection(bool enabled)
        {
            dgvProblemBinders.Enabled = enabled;
        }

        public void UpdateDiagnosisTextBox(string text)
        {
            rtbDiagnosis.Text = text;
        }

        public void HighlightDianosticsText(string text)
        {
            // An empty string would be found at the same index forever, so the loop below would
            // never end.
            if (string.IsNullOrEmpty(text))
                return;
            // The search resumes after the end of each match, so overlapping occurrences are not
            // highlighted.
            for (int i = rtbDiagnosis.Text.IndexOf(text); i >= 0; i = rtbDiagnosis.Text.IndexOf(text, i + text.Length))
            {
                rtbDiagnosis.Select(i, text.Length);
                rtbDiagnosis.SelectionColor = Color.Red;
            }
            // Leaves the caret at the start instead of keeping the last match selected.
            rtbDiagnosis.Select(0, 0);
        }

        public void UpdateUserActionItemTextBox(string text, bool visible)
        {
            txtUserActionItem.Text = text;
            txtUserActionItem.Visible = visible;
        }

        public void ShowHideCheckBoxFirmBinderSync(string text, bool show)
        {
            chkConfirmSync.Text = text;
            // Each showing starts unchecked. If the box was checked, this raises CheckedChanged
            // with false.
            chkConfirmSync.Checked = false;
            chkConfirmSync.Visible = show;
        }

        public void btnCleanUp_ChnageText(string caption)
        {
            btnCleanUp.Text = caption;
        }

        public void EnableDisableCleanUpButton(bool enabled)
        {
            btnCleanUp.Enabled = enabled;
        }

        public void ClearProblemBinderDataGridView()
        {
            dgvProblemBinders.Rows.Clear();
        }

        public void ReloadProblemBinders(List<ProblemBinder> problemBinders)
        {
            _problemBinders = problemBinders;
            // Rows are appended, not replaced, so callers clear the grid first. Values follow the
            // column order Selected, Bid, Index, Name.
            _problemBinders.ForEach(b => dgvProblemBinders.Rows.Add(false, b.Bid, b.BinderIndex, b.BinderName));
        }

        public void RefreshProblemBindersDataGridView()
        {
            dgvProblemBinders.Refresh();
        }
    }
}
