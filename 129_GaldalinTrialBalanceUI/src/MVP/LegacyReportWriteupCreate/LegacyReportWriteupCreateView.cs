/*
 * Runs a modal dialog where the user picks a trial balance, ticks write-up journal types in a
 * grid, names the report and chooses black-and-white printing. The presenter comes in through
 * Attach and the view model through Set. The Bind and Apply methods copy view-model data into the
 * controls. Button, checkbox and combo events go to the presenter, and OK closes the form only
 * when the presenter reports success. Handlers use both fields without null checks, so Set and
 * Attach must run before binding or user input.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.UserControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportWriteupCreate
{
    public class LegacyReportWriteupCreateView
        :Form,
        ILegacyReportWriteupCreateView
    {
        /// <summary>
        /// Form key passed to Localizer together with each numbered text in LoadLocale.
        /// </summary>
        private const int FormId = 5400;
        /// <summary>
        /// Stays null until Attach, and every button, grid and combo handler calls it.
        /// </summary>
        private ILegacyReportWriteupCreatePresenter _presenter;
        private LegacyReportWriteupCreateViewModel _viewModel;

        private IContainer components;
        private ToolTip ToolTipMain;
        private TextBox _reportNameTextbox;
        private CheckBox _printBlackWhiteCheckBox;
        private ComboBoxEx _trialBalanceCombo;
        private GroupBox TrialBalanceGroupBox;
        private Button _cancelButton;
        private Button _okButton;
        private Button _unselectAllButton;
        private Button _selectAllButton;
        private GroupBox _journalTypeGroupBox;
        private Label _reportNameLabel;
        private DevExpress.XtraGrid.GridControl _grid;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
        private GridColumn _selectedColumn;
        private RepositoryItemCheckEdit _selectedRepositoryItemCheckEdit;
        private GridColumn _nameGridColumn;

        public LegacyReportWriteupCreateView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Bind and Apply methods read this view model, so call Set before them.
        /// </summary>
        public void Set(LegacyReportWriteupCreateViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public void Attach(ILegacyReportWriteupCreatePresenter presenter)
        {
            _presenter = presenter;
        }

        public void FocusReportName()
        {
            _reportNameTextbox.Focus();
        }

        public void BindAvailalbeWriteupJournalTypes()
        {
            // The BindingList wraps the view model's list, so grid rows are that list's items and
            // checkbox edits land on them.
            _grid.DataSource =
                new BindingList<WriteupJournalTypeViewModel>(_viewModel.AvailableWriteUpJournalTypes);
        }

        public void ForceForegroundWindow()
        {
            // Passes the window handle as an int to bring the dialog to the front.
            GlobalFunctions.ForceForegroundWindow(Handle.ToInt32());
        }

        public void BindAvailableTrialBalances()
        {
            // Both assignments can raise SelectedIndexChanged, which calls the presenter's
            // TrialBalanceChanged with a null item when nothing is selected.
            _trialBalanceCombo.DataSource = null;
            _trialBalanceCombo.DataSource =
                new BindingList<TrialBalanceViewModel>(_viewModel.AvailableTrialBalances);
            // Items are shown by their Name property.
            _trialBalanceCombo.DisplayMember = "Name";
        }

        public void SelectTrialBalance(TrialBalanceViewModel currentTrialBalance)
        {
            // A changed selection raises SelectedIndexChanged, so the presenter is told through
            // TrialBalanceChanged as well.
            _trialBalanceCombo.SelectedItem = currentTrialBalance;
        }

        public void ApplyReportName()
        {
            // Each call resets the box to white and enabled before checking, so a name set later
            // turns it back on.
            _reportNameTextbox.Text = _viewModel.ReportName;
            _reportNameTextbox.BackColor = Color.White;
            _reportNameTextbox.Enabled = true;
            // For example, a name of "   " or null leaves the box grey and disabled.
            if (string.IsNullOrWhiteSpace(_viewModel.ReportName))
            {
                _reportNameTextbox.BackColor = SystemColors.Control;
                _reportNameTextbox.Enabled = false;
            }
        }

        /// <summary>
        /// Explicit interface member, so the presenter gets a void call that blocks on
        /// Form.ShowDialog until the dialog closes.
        /// </summary>
        void ILegacyReportWriteupCreateView.ShowDialog()
        {
            ShowDialog();
        }
       
        private void CancelButton_Click(object eventSender, EventArgs eventArgs)
        {
            Close();
        }

        public void OkButton_Click(object eventSender, EventArgs eventArgs)
        {
            // When CreateReports returns false, the dialog stays open so the user can correct the
            // input.
            if (_presenter.CreateReports())
            {
                Close();
            }
        }

        private void SelectAllButton_Click(object eventSender, EventArgs eventArgs)
        {
            _presenter.SelectAllTypes();
        }

        private void UnselectAllButton_Click(object eventSender, EventArgs eventArgs)
        {
            _presenter.UnselectAllTypes();
        }

        /// <summary>
        /// A click on a bare part of the form moves focus to the grid.
        /// </summary>
        private void Form_Clicked(object eventSender, EventArgs eventArgs)
        {
            _grid.Focus();
        }

        public static LegacyReportWriteupCreateView CreateInstance()
        {
            return new LegacyReportWriteupCreateView();
        }

        public void Form_Load(object sender, EventArgs e)
        {
            // Runs on Load and replaces the designer's captions and tooltips with localized text.
            LoadLocale();
            Icon = GlobalResources.MainIcon;
        }

        private void TrialBalanceCombo_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            // The as-cast yields null when no item is selected.
            _presenter.TrialBalanceChanged(_trialBalanceCombo.SelectedItem as TrialBalanceViewModel);
        }

        #region Localization

        private void LoadLocale()
        {
            // Captions are looked up by FormId and a text number. Tooltips use a separate
            // numbering.
            Text = Localizer.GetFormText(FormId, 3045);
            TrialBalanceGroupBox.Text = Localizer.GetFormText(FormId, 3050);
            _journalTypeGroupBox.Text = Localizer.GetFormText(FormId, 3055);
            _selectAllButton.Text = Localizer.GetFormText(FormId, 3060);
            _unselectAllButton.Text = Localizer.GetFormText(FormId, 3065);
            _reportNameLabel.Text = Localizer.GetFormText(FormId, 3070);
            _printBlackWhiteCheckBox.Text = Localizer.GetFormText(FormId, 3075);
            _okButton.Text = Localizer.GetFormText(FormId, 3080);
            _cancelButton.Text = Localizer.GetFormText(FormId, 3085);
            ToolTipMain.SetToolTip(_selectAllButton, Localizer.GetTooltipText(17));
            ToolTipMain.SetToolTip(_unselectAllButton, Localizer.GetTooltipText(18));
            ToolTipMain.SetToolTip(_okButton, Localizer.GetTooltipText(8));
            ToolTipMain.SetToolTip(_cancelButton, Localizer.GetTooltipText(19));
        }

        #endregion

        #region Events
        
        private void PrintBlackAndWhiteCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            // Only changes are copied. The checked state set in the designer is not written to the
            // view model on load.
            _viewModel.InBlackAndWhite = _printBlackWhiteCheckBox.Checked;
        }

        private void SelectedRepositoryItemCheckEdit_CheckedChanged(object sender, EventArgs e)
        {
            _presenter.SelectedChanged();
        }

        private void SelectedRepositoryItemCheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            // PostEditor commits the in-place check value to the bound row's Selected field at
            // once, not when the cell loses focus.
            _gridView.PostEditor();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the controls, layout and event wiring. The literal texts here are overwritten by
        /// LoadLocale on Load.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new Container();
            TrialBalanceGroupBox = new GroupBox();
            _trialBalanceCombo = new ComboBoxEx();
            _reportNameTextbox = new TextBox();
            _reportNameLabel = new Label();
            _printBlackWhiteCheckBox = new CheckBox();
            _journalTypeGroupBox = new GroupBox();
            _grid = new DevExpress.XtraGrid.GridControl();
            _gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            _nameGridColumn = new GridColumn();
            _selectedColumn = new GridColumn();
            _selectedRepositoryItemCheckEdit = new RepositoryItemCheckEdit();
            _unselectAllButton = new Button();
            _selectAllButton = new Button();
            _okButton = new Button();
            _cancelButton = new Button();
            ToolTipMain = new ToolTip(components);
            var panelCreateWUReport = new Panel();
            panelCreateWUReport.SuspendLayout();
            TrialBalanceGroupBox.SuspendLayout();
            _journalTypeGroupBox.SuspendLayout();
            ((ISupportInitialize)_grid).BeginInit();
            ((ISupportInitialize)_gridView).BeginInit();
            ((ISupportInitialize)_selectedRepositoryItemCheckEdit).BeginInit();
            SuspendLayout();
            // 
            // panelCreateWUReport
            // 
            panelCreateWUReport.Controls.Add(TrialBalanceGroupBox);
            panelCreateWUReport.Controls.Add(_reportNameTextbox);
            panelCreateWUReport.Controls.Add(_reportNameLabel);
            panelCreateWUReport.Controls.Add(_printBlackWhiteCheckBox);
            panelCreateWUReport.Controls.Add(_journalTypeGroupBox);
            panelCreateWUReport.Controls.Add(_okButton);
            panelCreateWUReport.Controls.Add(_cancelButton);
            panelCreateWUReport.Dock = DockStyle.Fill;
            panelCreateWUReport.Location = new Point(0, 0);
            panelCreateWUReport.Name = "_panelCreateWUReport";
            panelCreateWUReport.Size = new Size(396, 328);
            panelCreateWUReport.TabIndex = 11;
            // 
            // TrialBalanceGroupBox
            // 
            TrialBalanceGroupBox.BackColor = SystemColors.Control;
            TrialBalanceGroupBox.Controls.Add(_trialBalanceCombo);
            TrialBalanceGroupBox.ForeColor = SystemColors.ControlText;
            TrialBalanceGroupBox.Location = new Point(20, 3);
            TrialBalanceGroupBox.Name = "TrialBalanceGroupBox";
            TrialBalanceGroupBox.RightToLeft = RightToLeft.No;
            TrialBalanceGroupBox.Size = new Size(286, 46);
            TrialBalanceGroupBox.TabIndex = 0;
            TrialBalanceGroupBox.TabStop = false;
            TrialBalanceGroupBox.Text = "&Trial Balance";
            // 
            // _trialBalanceCombo
            // 
            _trialBalanceCombo.Location = new Point(7, 14);
            _trialBalanceCombo.Name = "_trialBalanceCombo";
            _trialBalanceCombo.ShowToolTip = false;
            _trialBalanceCombo.Size = new Size(269, 21);
            _trialBalanceCombo.TabIndex = 1;
            _trialBalanceCombo.SelectedIndexChanged += new EventHandler(TrialBalanceCombo_SelectedIndexChanged);
            // 
            // _reportNameTextbox
            // 
            _reportNameTextbox.AcceptsReturn = true;
            _reportNameTextbox.BackColor = SystemColors.Window;
            _reportNameTextbox.Cursor = Cursors.IBeam;
            _reportNameTextbox.ForeColor = SystemColors.WindowText;
            _reportNameTextbox.Location = new Point(22, 262);
            _reportNameTextbox.MaxLength = 64;
            _reportNameTextbox.Name = "_reportNameTextbox";
            _reportNameTextbox.RightToLeft = RightToLeft.No;
            _reportNameTextbox.Size = new Size(283, 20);
            _reportNameTextbox.TabIndex = 8;
            // 
            // _reportNameLabel
            // 
            _reportNameLabel.BackColor = SystemColors.Control;
            _reportNameLabel.Cursor = Cursors.Default;
            _reportNameLabel.ForeColor = SystemColors.ControlText;
            _reportNameLabel.Location = new Point(24, 245);
            _reportNameLabel.Name = "_reportNameLabel";
            _reportNameLabel.RightToLeft = RightToLeft.No;
            _reportNameLabel.Size = new Size(111, 15);
            _reportNameLabel.TabIndex = 7;
            _reportNameLabel.Text = "&Report Name";
            // 
            // _printBlackWhiteCheckBox
            // 
            _printBlackWhiteCheckBox.BackColor = SystemColors.Control;
            _printBlackWhiteCheckBox.Checked = true;
            _printBlackWhiteCheckBox.CheckState = CheckState.Checked;
            _printBlackWhiteCheckBox.Cursor = Cursors.Default;
            _printBlackWhiteCheckBox.ForeColor = SystemColors.ControlText;
            _printBlackWhiteCheckBox.Location = new Point(23, 285);
            _printBlackWhiteCheckBox.Name = "_printBlackWhiteCheckBox";
            _printBlackWhiteCheckBox.RightToLeft = RightToLeft.No;
            _printBlackWhiteCheckBox.Size = new Size(146, 27);
            _printBlackWhiteCheckBox.TabIndex = 6;
            _printBlackWhiteCheckBox.Text = "&Print as Black and White";
            _printBlackWhiteCheckBox.UseVisualStyleBackColor = false;
            _printBlackWhiteCheckBox.CheckedChanged += new EventHandler(PrintBlackAndWhiteCheckbox_CheckedChanged);
            // 
            // _journalTypeGroupBox
            // 
            _journalTypeGroupBox.BackColor = SystemColors.Control;
            _journalTypeGroupBox.Controls.Add(_grid);
            _journalTypeGroupBox.Controls.Add(_unselectAllButton);
            _journalTypeGroupBox.Controls.Add(_selectAllButton);
            _journalTypeGroupBox.ForeColor = SystemColors.ControlText;
            _journalTypeGroupBox.Location = new Point(20, 57);
            _journalTypeGroupBox.Name = "_journalTypeGroupBox";
            _journalTypeGroupBox.RightToLeft = RightToLeft.No;
            _journalTypeGroupBox.Size = new Size(286, 185);
            _journalTypeGroupBox.TabIndex = 2;
            _journalTypeGroupBox.TabStop = false;
            _journalTypeGroupBox.Text = "&Journal Type:";
            // 
            // _grid
            // 
            _grid.Location = new Point(7, 20);
            _grid.MainView = _gridView;
            _grid.Name = "_grid";
            _grid.RepositoryItems.AddRange(new RepositoryItem[] { _selectedRepositoryItemCheckEdit });
            _grid.Size = new Size(273, 125);
            _grid.TabIndex = 6;
            _grid.ViewCollection.AddRange(new BaseView[] { _gridView });
            // 
            // _gridView
            // 
            _gridView.Columns.AddRange(new GridColumn[] { _nameGridColumn, _selectedColumn });
            _gridView.GridControl = _grid;
            _gridView.Name = "_gridView";
            _gridView.OptionsCustomization.AllowColumnMoving = false;
            _gridView.OptionsCustomization.AllowFilter = false;
            _gridView.OptionsCustomization.AllowGroup = false;
            _gridView.OptionsCustomization.AllowQuickHideColumns = false;
            _gridView.OptionsDetail.AllowZoomDetail = false;
            _gridView.OptionsDetail.EnableMasterViewMode = false;
            _gridView.OptionsDetail.ShowDetailTabs = false;
            _gridView.OptionsMenu.EnableColumnMenu = false;
            _gridView.OptionsMenu.EnableGroupPanelMenu = false;
            _gridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            _gridView.OptionsMenu.ShowAutoFilterRowItem = false;
            _gridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            _gridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            _gridView.OptionsMenu.ShowSplitItem = false;
            _gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            _gridView.OptionsView.ShowGroupPanel = false;
            // 
            // _nameGridColumn
            // 
            _nameGridColumn.Caption = "Name";
            _nameGridColumn.FieldName = "Name";
            _nameGridColumn.Name = "_nameGridColumn";
            _nameGridColumn.Visible = true;
            _nameGridColumn.VisibleIndex = 0;
            _nameGridColumn.Width = 200;
            // 
            // _selectedColumn
            // 
            _selectedColumn.AppearanceCell.Options.UseTextOptions = true;
            _selectedColumn.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            _selectedColumn.Caption = "Selected";
            _selectedColumn.ColumnEdit = _selectedRepositoryItemCheckEdit;
            _selectedColumn.FieldName = "Selected";
            _selectedColumn.Name = "_selectedColumn";
            _selectedColumn.Visible = true;
            _selectedColumn.VisibleIndex = 1;
            _selectedColumn.Width = 55;
            // 
            // _selectedRepositoryItemCheckEdit
            // 
            _selectedRepositoryItemCheckEdit.AutoHeight = false;
            _selectedRepositoryItemCheckEdit.Caption = "Name";
            _selectedRepositoryItemCheckEdit.Name = "_selectedRepositoryItemCheckEdit";
            _selectedRepositoryItemCheckEdit.CheckedChanged += new EventHandler(SelectedRepositoryItemCheckEdit_CheckedChanged);
            _selectedRepositoryItemCheckEdit.EditValueChanged += new EventHandler(SelectedRepositoryItemCheckEdit_EditValueChanged);
            // 
            // _unselectAllButton
            // 
            _unselectAllButton.BackColor = SystemColors.Control;
            _unselectAllButton.Cursor = Cursors.Default;
            _unselectAllButton.ForeColor = SystemColors.ControlText;
            _unselectAllButton.Location = new Point(158, 151);
            _unselectAllButton.Name = "_unselectAllButton";
            _unselectAllButton.RightToLeft = RightToLeft.No;
            _unselectAllButton.Size = new Size(81, 25);
            _unselectAllButton.TabIndex = 5;
            _unselectAllButton.Text = "&Unselect All";
            _unselectAllButton.TextImageRelation = TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(_unselectAllButton, "Uncheck All JE Reports");
            _unselectAllButton.UseVisualStyleBackColor = false;
            _unselectAllButton.Click += new EventHandler(UnselectAllButton_Click);
            // 
            // _selectAllButton
            // 
            _selectAllButton.BackColor = SystemColors.Control;
            _selectAllButton.Cursor = Cursors.Default;
            _selectAllButton.ForeColor = SystemColors.ControlText;
            _selectAllButton.Location = new Point(48, 152);
            _selectAllButton.Name = "_selectAllButton";
            _selectAllButton.RightToLeft = RightToLeft.No;
            _selectAllButton.Size = new Size(82, 25);
            _selectAllButton.TabIndex = 4;
            _selectAllButton.Text = "&Select All";
            _selectAllButton.TextImageRelation = TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(_selectAllButton, "Check All JE Reports");
            _selectAllButton.UseVisualStyleBackColor = false;
            _selectAllButton.Click += new EventHandler(SelectAllButton_Click);
            // 
            // _okButton
            // 
            _okButton.BackColor = SystemColors.Control;
            _okButton.Cursor = Cursors.Default;
            _okButton.ForeColor = SystemColors.ControlText;
            _okButton.Location = new Point(320, 8);
            _okButton.Name = "_okButton";
            _okButton.RightToLeft = RightToLeft.No;
            _okButton.Size = new Size(71, 25);
            _okButton.TabIndex = 9;
            _okButton.Text = "OK";
            _okButton.TextImageRelation = TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(_okButton, "Create Report and Close");
            _okButton.UseVisualStyleBackColor = false;
            _okButton.Click += new EventHandler(OkButton_Click);
            // 
            // _cancelButton
            // 
            _cancelButton.BackColor = SystemColors.Control;
            _cancelButton.Cursor = Cursors.Default;
            _cancelButton.ForeColor = SystemColors.ControlText;
            _cancelButton.Location = new Point(320, 40);
            _cancelButton.Name = "_cancelButton";
            _cancelButton.RightToLeft = RightToLeft.No;
            _cancelButton.Size = new Size(71, 25);
            _cancelButton.TabIndex = 10;
            _cancelButton.Text = "Cancel";
            _cancelButton.TextImageRelation = TextImageRelation.ImageAboveText;
            ToolTipMain.SetToolTip(_cancelButton, "Cancel Process and Close");
            _cancelButton.UseVisualStyleBackColor = false;
            _cancelButton.Click += new EventHandler(CancelButton_Click);
            // 
            // LegacyReportWriteupCreateView
            // 
            AcceptButton = _okButton;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            BackColor = SystemColors.Control;
            ClientSize = new Size(396, 328);
            Controls.Add(panelCreateWUReport);
            Cursor = Cursors.Default;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Location = new Point(2, 18);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "LegacyReportWriteupCreateView";
            RightToLeft = RightToLeft.No;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Create Write Up Journal Report";
            Load += new EventHandler(Form_Load);
            Click += new EventHandler(Form_Clicked);
            panelCreateWUReport.ResumeLayout(false);
            panelCreateWUReport.PerformLayout();
            TrialBalanceGroupBox.ResumeLayout(false);
            _journalTypeGroupBox.ResumeLayout(false);
            ((ISupportInitialize)_grid).EndInit();
            ((ISupportInitialize)_gridView).EndInit();
            ((ISupportInitialize)_selectedRepositoryItemCheckEdit).EndInit();
            ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Before the list opens, the selected row gets the highlight colours back.
        /// </summary>
        private void TrialBalanceCombo_BeforeDropDown(object sender, CancelEventArgs e)
        {
            ((UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = SystemColors.MenuHighlight;
            ((UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = Color.White;
        }

        private void TrialBalanceCombo_MouseEnterElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            // GetContext finds the grid row under the element and returns null when the pointer is
            // not over a row.
            var row = (UltraGridRow)e.Element.GetContext(typeof(UltraGridRow));

            if (row != null)
            {
                ((UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = Color.White;
                ((UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = Color.Black;
                // Only the selected row keeps the highlight default; otherwise it is set to white
                // on black, so just the hovered row stands out.
                if(((UltraCombo)sender).SelectedRow != null)
                {
                    if (row.Index == ((UltraCombo)sender).SelectedRow.Index)
                    {
                        ((UltraCombo)sender).DisplayLayout.DefaultSelectedBackColor = SystemColors.MenuHighlight;
                        ((UltraCombo)sender).DisplayLayout.DefaultSelectedForeColor = Color.White;
                    }
                }
                // Paints the hovered row in the highlight colours.
                row.CellAppearance.BackColor = SystemColors.MenuHighlight;
                row.CellAppearance.ForeColor = Color.White;
            }
        }

        private void TrialBalanceCombo_MouseLeaveElement(object sender, Infragistics.Win.UIElementEventArgs e)
        {
            var row = (UltraGridRow)e.Element.GetContext(typeof(UltraGridRow));

            if (row != null)
            {
                // Restores plain colours when the pointer leaves the row.
                row.CellAppearance.BackColor = Color.White;
                row.CellAppearance.ForeColor = Color.Black;
            }
        }
    }
}
