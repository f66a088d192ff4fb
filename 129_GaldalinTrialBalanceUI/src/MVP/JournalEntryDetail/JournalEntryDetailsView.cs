// The journal entry details dialog that JournalEntryDetailsOrchestrator shows: its source is not in the tree. It shows
// the entry's view model (trial balance, type, number, description, workpaper reference, roll forward setting and the
// lines with their accounts) and hands every change and command to the presenter.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galdalin.TrialBalance.UI.MVP.JournalEntryDetail.ViewModel;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail
{
    public class JournalEntryDetailsView : JournalEntryDetailsViewBase, IJournalEntryDetailsView
    {
        private readonly ComboBox _trialBalanceComboBox = new ComboBox { Name = "_trialBalanceComboBox", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Display" };
        private readonly ComboBox _typeComboBox = new ComboBox { Name = "_typeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Description" };
        private readonly TextBox _numberTextBox = new TextBox { Name = "_numberTextBox" };
        private readonly TextBox _descriptionTextBox = new TextBox { Name = "_descriptionTextBox" };
        private readonly TextBox _workpaperReferenceTextBox = new TextBox { Name = "_workpaperReferenceTextBox" };
        private readonly ComboBox _rollForwardComboBox = new ComboBox { Name = "_rollForwardComboBox", DropDownStyle = ComboBoxStyle.DropDownList, DataSource = Enum.GetValues(typeof(RollForwardSetting)) };
        private readonly DataGridView _linesGrid = new DataGridView { Name = "_linesGrid", Dock = DockStyle.Fill, AutoGenerateColumns = false };
        private readonly DataGridViewComboBoxColumn _accountColumn = new DataGridViewComboBoxColumn { Name = "AccountId", DataPropertyName = "AccountId", HeaderText = "Account", ValueMember = "Id", DisplayMember = "Number", Width = 120 };
        private readonly DataGridViewComboBoxColumn _m3Column = new DataGridViewComboBoxColumn { Name = "M3Type", DataPropertyName = "M3Type", HeaderText = "M-3", ValueMember = "Id", DisplayMember = "Description" };
        private bool _refreshing;

        public JournalEntryDetailsView()
        {
            Text = "Journal Entry";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(640, 420);
            var header = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true };
            foreach (var field in new[] { Tuple.Create("Trial balance", (Control)_trialBalanceComboBox), Tuple.Create("Type", (Control)_typeComboBox),
                Tuple.Create("Number", (Control)_numberTextBox), Tuple.Create("Description", (Control)_descriptionTextBox),
                Tuple.Create("W/P reference", (Control)_workpaperReferenceTextBox), Tuple.Create("Roll forward", (Control)_rollForwardComboBox) })
            {
                field.Item2.Width = 300;
                header.Controls.Add(new Label { Text = field.Item1, AutoSize = true });
                header.Controls.Add(field.Item2);
            }
            _linesGrid.Columns.Add(_accountColumn);
            _linesGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = "AccountDescription", DataPropertyName = "AccountDescription", HeaderText = "Description", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            _linesGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Debit", DataPropertyName = "Debit", HeaderText = "Debit" });
            _linesGrid.Columns.Add(new DataGridViewTextBoxColumn { Name = "Credit", DataPropertyName = "Credit", HeaderText = "Credit" });
            _linesGrid.Columns.Add(_m3Column);
            _linesGrid.RowValidating += LinesGrid_RowValidating;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            var close = new Button { Name = "_closeButton", Text = "Close", AutoSize = true };
            close.Click += (s, e) => Close();
            var save = new Button { Name = "_saveButton", Text = "Save", AutoSize = true };
            save.Click += (s, e) => { if (_presenter.HandleSaveJournalEntry()) { ViewModel.IsChanged = false; Close(); } };
            var saveAndNew = new Button { Name = "_saveAndNewButton", Text = "Save && New", AutoSize = true };
            saveAndNew.Click += (s, e) => _presenter.HandleSaveAndNew();
            var addAccount = new Button { Name = "_addAccountButton", Text = "Add Account...", AutoSize = true };
            addAccount.Click += (s, e) => _presenter.HandleAddAccount();
            buttons.Controls.AddRange(new Control[] { close, save, saveAndNew, addAccount });
            Controls.Add(_linesGrid);
            Controls.Add(header);
            Controls.Add(buttons);
            CancelButton = close;

            _trialBalanceComboBox.SelectedIndexChanged += (s, e) => { if (!_refreshing) _presenter.HandleTrialBalanceChanged((TrialBalanceViewModel)_trialBalanceComboBox.SelectedItem); };
            _typeComboBox.SelectedIndexChanged += (s, e) => { if (!_refreshing) _presenter.HandleJournalEntryTypeChanged((JournalEntryTypeViewModel)_typeComboBox.SelectedItem); };
            _rollForwardComboBox.SelectedIndexChanged += (s, e) => { if (!_refreshing) _presenter.HandleRollForwardSettingChanged((RollForwardSetting)_rollForwardComboBox.SelectedItem); };
            _numberTextBox.Validated += (s, e) => _presenter.HandleJournalEntryNumberChanged(_numberTextBox.Text);
            _descriptionTextBox.Validated += (s, e) => _presenter.HandleDescriptionChanged(_descriptionTextBox.Text);
            _workpaperReferenceTextBox.Validated += (s, e) => _presenter.HandleWorkpaperReferenceChanged(_workpaperReferenceTextBox.Text);
        }

        public JournalEntryDetailsViewModel ViewModel { get; set; }

        /// <summary>A line the presenter finds invalid keeps the focus until it is corrected.</summary>
        private void LinesGrid_RowValidating(object sender, DataGridViewCellCancelEventArgs e)
        {
            var line = _linesGrid.Rows[e.RowIndex].DataBoundItem as JournalEntryLineViewModel;
            if (line == null || _refreshing) return;
            var result = _presenter.HandleLineValidate(line);
            _linesGrid.Rows[e.RowIndex].ErrorText = result.IsValid ? string.Empty : result.AccumulateMessages();
            e.Cancel = !result.IsValid;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // The presenter answers true to keep the dialog open (cancelled, or the save failed).
            e.Cancel = _presenter.HandleFormClosing();
            base.OnFormClosing(e);
        }

        public void RefreshView()
        {
            Refresh_JournalEntryType();
            Refresh_M3Types();
            Refresh_JournalEntryNumber();
            Refresh_Description();
            Refresh_WorkpaperReference();
            Refresh_Accounts();
            Refresh_Lines();
            Refreshing(() =>
            {
                _trialBalanceComboBox.DataSource = ViewModel.TrialBalances;
                _trialBalanceComboBox.SelectedItem = ViewModel.TrialBalance;
                _trialBalanceComboBox.Enabled = ViewModel.TrialBalanceEnabled;
                _rollForwardComboBox.SelectedItem = ViewModel.RollForwardSetting;
                _rollForwardComboBox.Enabled = ViewModel.RollForwardSettingEnabled;
            });
        }

        public void Refresh_JournalEntryType()
        {
            Refreshing(() =>
            {
                _typeComboBox.DataSource = ViewModel.JournalEntryTypes;
                _typeComboBox.SelectedItem = ViewModel.JournalEntryType;
                _typeComboBox.Enabled = ViewModel.JournalEntryTypeEnabled;
            });
        }

        public void Refresh_M3Types()
        {
            _m3Column.DataSource = ViewModel.M3Types;
            _m3Column.Visible = ViewModel.IsM3Applicable;
        }

        public void Refresh_JournalEntryNumber()
        {
            _numberTextBox.Text = ViewModel.JournalEntryNumber.ToString();
            _numberTextBox.Enabled = ViewModel.JournalEntryNumberEnabled;
        }

        public void Refresh_Description()
        {
            _descriptionTextBox.Text = ViewModel.Description;
            _descriptionTextBox.Enabled = ViewModel.DescriptionEnabled;
        }

        public void Refresh_WorkpaperReference()
        {
            _workpaperReferenceTextBox.Text = ViewModel.WorkpaperReference;
            _workpaperReferenceTextBox.Enabled = ViewModel.WorkpaperReferenceEnabled;
        }

        public void Refresh_Accounts()
        {
            _accountColumn.DataSource = ViewModel.Accounts;
            _accountColumn.ReadOnly = !ViewModel.AccountsEnabled;
        }

        public void Refresh_Lines()
        {
            Refreshing(() => _linesGrid.DataSource = ViewModel.Lines);
            _linesGrid.ReadOnly = !ViewModel.LinesEnabled;
        }

        public void FocusJeNumberTextBox() { _numberTextBox.Focus(); }
        public void FocusJeDescriptionTextBox() { _descriptionTextBox.Focus(); }
        public void FocusJeLines() { _linesGrid.Focus(); }

        /// <summary>Runs a refresh without handing the change events it raises to the presenter.</summary>
        private void Refreshing(Action refresh)
        {
            _refreshing = true;
            try { refresh(); }
            finally { _refreshing = false; }
        }
    }
}
