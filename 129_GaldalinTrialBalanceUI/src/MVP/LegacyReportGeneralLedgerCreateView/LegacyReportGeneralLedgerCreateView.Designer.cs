namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    using Galdalin.CommonLibrary.Logging;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.XtraEditors;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Grid;

    public partial class LegacyReportGeneralLedgerCreateView
    {
        #region Private Variables

        private Button _cancelButton;
        private Button   _helpButton;
        private Button   _okButton;

        private Label _selectLabel;

        private GridControl _grid;
        private GridView _gridView;

        private GridColumn _gridColumnId;
        private GridColumn _gridColumnSelected;
        private RepositoryItemCheckEdit _repositoryItemCheckEditSelected;
        private GridColumn _gridColumnAbbreviation;
        private GridColumn _gridColumnName;

		#endregion

		#region Private Methods

		[DebuggerStepThrough]
        private void InitializeComponent()
        {
            try
            {
                // create the objects
                _helpButton = new Button();
                _cancelButton = new Button();
                _okButton = new Button();

                _selectLabel = new Label();

                _grid = new GridControl();
                _gridView = new GridView();

                _gridColumnId= new GridColumn();
                _gridColumnSelected = new GridColumn();
                _repositoryItemCheckEditSelected = new RepositoryItemCheckEdit();
                _gridColumnAbbreviation = new GridColumn();
                _gridColumnName = new GridColumn();

                ((ISupportInitialize)_grid).BeginInit();
                ((ISupportInitialize)_gridView).BeginInit();
                ((ISupportInitialize)_repositoryItemCheckEditSelected).BeginInit();
                SuspendLayout();

                //
                // _helpButton
                //
                _helpButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                _helpButton.BackColor = SystemColors.Control;
                _helpButton.Cursor = Cursors.Default;
                _helpButton.ForeColor = SystemColors.ControlText;
                _helpButton.Location = new Point(192, 230);
                _helpButton.Name = "_helpButton";
                _helpButton.RightToLeft = RightToLeft.No;
                _helpButton.Size = new Size(81, 25);
                _helpButton.TabIndex = 3;
                _helpButton.Text = "&Help";
                _helpButton.TextImageRelation = TextImageRelation.ImageAboveText;
                _helpButton.UseVisualStyleBackColor = false;
                _helpButton.Click += HelpButton_Click;

                //
                // _cancelButton
                //
                _cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                _cancelButton.BackColor = SystemColors.Control;
                _cancelButton.Cursor = Cursors.Default;
                _cancelButton.ForeColor = SystemColors.ControlText;
                _cancelButton.Location = new Point(104, 230);
                _cancelButton.Name = "_cancelButton";
                _cancelButton.RightToLeft = RightToLeft.No;
                _cancelButton.Size = new Size(81, 25);
                _cancelButton.TabIndex = 2;
                _cancelButton.Text = "Cancel";
                _cancelButton.TextImageRelation = TextImageRelation.ImageAboveText;
                _cancelButton.UseVisualStyleBackColor = false;
                _cancelButton.Click += CancelButton_Click;

                // 
                // _okButton
                // 
                _okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
                _okButton.BackColor = SystemColors.Control;
                _okButton.Cursor = Cursors.Default;
                _okButton.ForeColor = SystemColors.ControlText;
                _okButton.Location = new Point(16, 230);
                _okButton.Name = "_okButton";
                _okButton.RightToLeft = RightToLeft.No;
                _okButton.Size = new Size(81, 25);
                _okButton.TabIndex = 1;
                _okButton.Text = "&OK";
                _okButton.TextImageRelation = TextImageRelation.ImageAboveText;
                _okButton.UseVisualStyleBackColor = false;
                _okButton.Click += OKButton_Click;

                // 
                // _selectLabel
                // 
                _selectLabel.BackColor = SystemColors.Control;
                _selectLabel.Cursor = Cursors.Default;
                _selectLabel.ForeColor = SystemColors.ControlText;
                _selectLabel.Location = new Point(8, 16);
                _selectLabel.Name = "_selectLabel";
                _selectLabel.RightToLeft = RightToLeft.No;
                _selectLabel.Size = new Size(287, 17);
                _selectLabel.TabIndex = 4;
                _selectLabel.Text = "&Select the type of journal entry to include in the report:";

                // 
                // _grid
                // 
                _grid.Anchor = (AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                _grid.Location = new Point(16, 37);
                _grid.MainView = _gridView;
                _grid.Name = "_grid";
                _grid.RepositoryItems.AddRange(new RepositoryItem[] {
                _repositoryItemCheckEditSelected});
                _grid.Size = new Size(259, 180);
                _grid.TabIndex = 5;
                _grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                _gridView});

                // 
                // _gridView
                // 
                _gridView.Columns.AddRange(new GridColumn[] {
                _gridColumnId,
                _gridColumnSelected,
                _gridColumnAbbreviation,
                _gridColumnName});
                _gridView.GridControl = _grid;
                _gridView.Name = "_gridView";
                _gridView.OptionsCustomization.AllowFilter = false;
                _gridView.OptionsCustomization.AllowGroup = false;
                _gridView.OptionsCustomization.AllowQuickHideColumns = false;
                _gridView.OptionsCustomization.AllowSort = false;
                _gridView.OptionsFind.AllowFindPanel = false;
                _gridView.OptionsMenu.EnableColumnMenu = false;
                _gridView.OptionsMenu.EnableFooterMenu = false;
                _gridView.OptionsMenu.EnableGroupPanelMenu = false;
                _gridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
                _gridView.OptionsMenu.ShowAutoFilterRowItem = false;
                _gridView.OptionsView.ShowDetailButtons = false;
                _gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
                _gridView.OptionsView.ShowGroupPanel = false;
                _gridView.RowUpdated += Grid_RowUpdated;

                // 
                // _gridColumnId
                // 
                _gridColumnId.Caption = "Id";
                _gridColumnId.FieldName = "Id";
                _gridColumnId.Name = "_gridColumnId";

                //
                // _gridColumnSelected
                //
                _gridColumnSelected.Caption = "Selected";
                _gridColumnSelected.ColumnEdit = _repositoryItemCheckEditSelected;
                _gridColumnSelected.FieldName = "Selected";
                _gridColumnSelected.MinWidth = 40;
                _gridColumnSelected.Name = "_gridColumnSelected";
                _gridColumnSelected.Visible = true;
                _gridColumnSelected.VisibleIndex = 0;
                _gridColumnSelected.Width = 40;

                // 
                // _repositoryItemCheckEditSelected
                // 
                _repositoryItemCheckEditSelected.AutoHeight = false;
                _repositoryItemCheckEditSelected.Name = "_repositoryItemCheckEditSelected";
                _repositoryItemCheckEditSelected.CheckedChanged += RepositoryItemCheckEditSelected_CheckedChanged;

                // 
                // _gridColumnAbbreviation
                // 
                _gridColumnAbbreviation.Caption = "Abbrev";
                _gridColumnAbbreviation.FieldName = "Abbreviation";
                _gridColumnAbbreviation.MinWidth = 45;
                _gridColumnAbbreviation.Name = "_gridColumnAbbreviation";
                _gridColumnAbbreviation.Visible = true;
                _gridColumnAbbreviation.VisibleIndex = 1;
                _gridColumnAbbreviation.Width = 45;

                //
                // _gridColumnName
                // 
                _gridColumnName.Caption = "Name";
                _gridColumnName.FieldName = "Name";
                _gridColumnName.MinWidth = 160;
                _gridColumnName.Name = "_gridColumnName";
                _gridColumnName.Visible = true;
                _gridColumnName.VisibleIndex = 2;
                _gridColumnName.Width = 160;

                // 
                // LegacyReportGeneralLedgerCreateView
                // 
                AutoScaleDimensions = new SizeF(96F, 96F);
                AutoScaleMode = AutoScaleMode.Dpi;
                BackColor = SystemColors.Control;
                ClientSize = new Size(290, 270);
                Controls.Add(_grid);
                Controls.Add(_helpButton);
                Controls.Add(_cancelButton);
                Controls.Add(_okButton);
                Controls.Add(_selectLabel);
                Cursor = Cursors.Default;
                FormBorderStyle = FormBorderStyle.FixedSingle;
                KeyPreview = true;
                Location = new Point(3, 29);
                MaximizeBox = false;
                MinimizeBox = false;
                Name = "LegacyReportGeneralLedgerCreateView";
                RightToLeft = RightToLeft.No;
                StartPosition = FormStartPosition.CenterScreen;
                Text = "Select Journal Entry";
                ((ISupportInitialize)_grid).EndInit();
                ((ISupportInitialize)_gridView).EndInit();
                ((ISupportInitialize)_repositoryItemCheckEditSelected).EndInit();
                ResumeLayout(false);

            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }
        #endregion
    }
}
