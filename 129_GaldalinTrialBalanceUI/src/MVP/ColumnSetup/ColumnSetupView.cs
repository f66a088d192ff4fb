/*
 * A Windows Forms dialog for choosing which columns a trial balance view shows, in which order,
 * and with which variance settings. The user picks a trial balance, a view and a balance type in
 * three combos. Columns then move between an "available" list view and a DevExpress grid of the
 * view's columns, using the arrow buttons or drag and drop in either direction. The form holds no
 * rules of its own: the presenter in _presenter fills it through the property setters and Enable*
 * methods. Most event handlers pass the user's action to a Handle* method on the presenter inside
 * a try whose empty catch swallows any failure. The grid is sorted ascending on a hidden Sequence
 * column, so the rows reorder whenever the presenter changes Sequence values.
 */
#pragma warning disable 1591
namespace Galdalin.TrialBalance.UI.MVP.ColumnSetup
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using CommonUI = Galdalin.CommonLibrary.CommonUI;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using TrialBalance.BL.Entities;
    using TrialBalance.BL.Models;
    using Localizer = TrialBalance.Infrastructure.Localizer;
    using Galdalin.Common.UpgradeHelpers.VB6;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Views.Grid;

    public class ColumnSetupView : Galdalin.TrialBalance.UI.MVP.Views.TBColumnSetupView_Base, IColumnSetupView, Galdalin.TrialBalance.UI.MVP.IViews.IGenericBaseView<ColumnSetupPresenter>
    {
        private string[] visualControls = new string[] {"components", "ToolTipMain", "cmdRename", "cmdHelp", "cmdRemoveV", "cmdAdd", "DataTable2", "cmd_Move_Down", "cmd_Move_Up", "Frame2", "cmdMoveLeft", "cmdMoveRight", "cmd_Close", "Combo1", "opt_View", "frm_View", "lvL", "Combo2", "Frame1", "cbTB", "frm_tb", "chkAbs", "optPerc", "optDoll", "cbRightms", "cbLeftms", "lblColumn", "lblOp", "lblAnd", "fraProperties", "commandButtonHelper1"};

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip _toolTip;
        private System.Windows.Forms.Button _helpButton;
        private System.Windows.Forms.Button _deleteVarButton;
        private System.Windows.Forms.Button _newDollarVarButton;
        private System.Windows.Forms.Button _moveLeftButton;
        private System.Windows.Forms.Button _moveRightButton;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Button _optionsButton;
        private System.Windows.Forms.ListView _columnsListView;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _balanceTypeCombo;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _trialBalanceCombo;
        private Galdalin.TrialBalance.UI.UserControls.ComboBoxEx _viewCombo;
        private DevExpress.XtraGrid.GridControl _viewColumnsGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView _viewColumnsGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _repositoryItemCheckEdit;
        private System.Windows.Forms.Button _moveDownButton;
        private System.Windows.Forms.Button _moveUpButton;

        #region Controls
        private System.Windows.Forms.Label _columnsLabel;
        private System.Windows.Forms.Label _trialbalanceLabel;
        private System.Windows.Forms.Label _viewLabel;
        private System.Windows.Forms.Label _viewColumnsLabel;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _repositoryItemLookUpEditColumn;
        private System.Windows.Forms.Button _newPercentVarButton;
        #endregion

        /// <summary>
        /// Passed to Localizer.GetFormText with each text number in LoadLocale to look up this
        /// form's captions.
        /// </summary>
        private const int FormId = 2500;

        public static ColumnSetupView CreateInstance()
        {
            {
                var withBlock = new ColumnSetupView();

                return withBlock;
            }
        }

        /// <summary>
        /// Builds the layout. L, R and Abs share one check-box repository item. Sum/Var Between and
        /// And share one lookup item, which shows Abbreviation but stores Id. The red asterisks in
        /// the captions render because AllowHtmlDrawHeaders is on. gridColumn6 (Sequence) is never
        /// made visible but drives the grid's ascending sort. Column moving, sorting, filtering and
        /// grouping are turned off so users cannot override that order.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this._repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._repositoryItemLookUpEditColumn = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._trialbalanceLabel = new System.Windows.Forms.Label();
            this._newPercentVarButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._viewColumnsGrid = new DevExpress.XtraGrid.GridControl();
            this._viewColumnsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._moveRightButton = new System.Windows.Forms.Button();
            this._viewColumnsLabel = new System.Windows.Forms.Label();
            this._moveLeftButton = new System.Windows.Forms.Button();
            this._moveUpButton = new System.Windows.Forms.Button();
            this._newDollarVarButton = new System.Windows.Forms.Button();
            this._viewLabel = new System.Windows.Forms.Label();
            this._deleteVarButton = new System.Windows.Forms.Button();
            this._optionsButton = new System.Windows.Forms.Button();
            this._helpButton = new System.Windows.Forms.Button();
            this._viewCombo = new Galdalin.TrialBalance.UI.UserControls.ComboBoxEx();
            this._moveDownButton = new System.Windows.Forms.Button();
            this._columnsListView = new System.Windows.Forms.ListView();
            this._trialBalanceCombo = new Galdalin.TrialBalance.UI.UserControls.ComboBoxEx();
            this._balanceTypeCombo = new Galdalin.TrialBalance.UI.UserControls.ComboBoxEx();
            this._columnsLabel = new System.Windows.Forms.Label();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            System.Windows.Forms.ColumnHeader columnHeader1 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader2 = new System.Windows.Forms.ColumnHeader();
            System.Windows.Forms.ColumnHeader columnHeader3 = new System.Windows.Forms.ColumnHeader();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn7 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn8 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn9 = new DevExpress.XtraGrid.Columns.GridColumn();
            DevExpress.XtraGrid.Columns.GridColumn gridColumn10 = new DevExpress.XtraGrid.Columns.GridColumn();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemLookUpEditColumn)).BeginInit();
            panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._viewColumnsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._viewColumnsGridView)).BeginInit();
            this.SuspendLayout();

            // header options.
            columnHeader1.Text = "Abbrev";
            columnHeader1.Width = 80;
            columnHeader2.Text = "Period";
            columnHeader2.Width = 70;
            columnHeader3.Text = "ID";
            columnHeader3.Width = 35;

            // DATA GRID.
            gridColumn1.Caption = "<Color='Red'>*</Color>Name";
            gridColumn1.FieldName = "Name";
            gridColumn1.Name = "Name";
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 111;

            gridColumn2.Caption = "<Color='Red'>*</Color>Abbrev";
            gridColumn2.FieldName = "Abbreviation";
            gridColumn2.Name = "Abbreviation";
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            gridColumn2.Width = 67;

            gridColumn3.Caption = "Period";
            gridColumn3.FieldName = "PeriodEndDate";
            gridColumn3.Name = "PeriodEndDate";
            gridColumn3.OptionsColumn.AllowEdit = false;
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 2;
            gridColumn3.Width = 67;

            gridColumn4.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn4.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn4.Caption = "L";
            gridColumn4.ColumnEdit = this._repositoryItemCheckEdit;
            gridColumn4.FieldName = "LeftWpRef";
            gridColumn4.Name = "LeftWpRef";
            gridColumn4.ToolTip = "WPRef column on left";
            gridColumn4.Visible = true;
            gridColumn4.VisibleIndex = 4;
            gridColumn4.Width = 20;

            this._repositoryItemCheckEdit.AutoHeight = false;
            this._repositoryItemCheckEdit.Name = "_repositoryItemCheckEdit";

            gridColumn5.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn5.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn5.Caption = "R";
            gridColumn5.ColumnEdit = this._repositoryItemCheckEdit;
            gridColumn5.FieldName = "RightWpRef";
            gridColumn5.Name = "RightWpRef";
            gridColumn5.ToolTip = "WPRef column on right";
            gridColumn5.Visible = true;
            gridColumn5.VisibleIndex = 5;
            gridColumn5.Width = 20;

            gridColumn6.Caption = "Sequence";
            gridColumn6.FieldName = "Sequence";
            gridColumn6.Name = "Sequence";

            gridColumn7.Caption = "ID";
            gridColumn7.FieldName = "Id";
            gridColumn7.Name = "ColumnId";
            gridColumn7.OptionsColumn.AllowEdit = false;
            gridColumn7.Visible = true;
            gridColumn7.VisibleIndex = 3;
            gridColumn7.Width = 30;

            gridColumn8.AppearanceHeader.Options.UseTextOptions = true;
            gridColumn8.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            gridColumn8.Caption = "Abs";
            gridColumn8.ColumnEdit = this._repositoryItemCheckEdit;
            gridColumn8.FieldName = "Absolute";
            gridColumn8.MinWidth = 30;
            gridColumn8.Name = "Absolute";
            gridColumn8.ToolTip = "Absolute difference";
            gridColumn8.Visible = true;
            gridColumn8.VisibleIndex = 8;
            gridColumn8.Width = 30;

            gridColumn9.Caption = "Sum/Var Between";
            gridColumn9.ColumnEdit = this._repositoryItemLookUpEditColumn;
            gridColumn9.FieldName = "SumOfBetweenId";
            gridColumn9.MinWidth = 30;
            gridColumn9.Name = "SumOfBetween";
            gridColumn9.ToolTip = "Sum of / Variance between";
            gridColumn9.Visible = true;
            gridColumn9.VisibleIndex = 6;
            gridColumn9.Width = 67;

            this._repositoryItemLookUpEditColumn.AutoHeight = false;
            this._repositoryItemLookUpEditColumn.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._repositoryItemLookUpEditColumn.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
                new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Abbreviation", 50, "Abbrev"),
                new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Name", 100, "Name")});
            this._repositoryItemLookUpEditColumn.DisplayMember = "Abbreviation";
            this._repositoryItemLookUpEditColumn.Name = "_repositoryItemLookUpEditColumn";
            this._repositoryItemLookUpEditColumn.NullText = "";
            this._repositoryItemLookUpEditColumn.PopupFormMinSize = new System.Drawing.Size(150, 0);
            this._repositoryItemLookUpEditColumn.ValueMember = "Id";

            gridColumn10.Caption = "And";
            gridColumn10.ColumnEdit = this._repositoryItemLookUpEditColumn;
            gridColumn10.FieldName = "AndId";
            gridColumn10.MinWidth = 30;
            gridColumn10.Name = "And";
            gridColumn10.Visible = true;
            gridColumn10.VisibleIndex = 7;
            gridColumn10.Width = 64;

            // _panelColumnSetup
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            panel2.Controls.Add(this._trialbalanceLabel);
            panel2.Controls.Add(this._newPercentVarButton);
            panel2.Controls.Add(this._closeButton);
            panel2.Controls.Add(this._viewColumnsGrid);
            panel2.Controls.Add(this._moveRightButton);
            panel2.Controls.Add(this._viewColumnsLabel);
            panel2.Controls.Add(this._moveLeftButton);
            panel2.Controls.Add(this._moveUpButton);
            panel2.Controls.Add(this._newDollarVarButton);
            panel2.Controls.Add(this._viewLabel);
            panel2.Controls.Add(this._deleteVarButton);
            panel2.Controls.Add(this._optionsButton);
            panel2.Controls.Add(this._helpButton);
            panel2.Controls.Add(this._viewCombo);
            panel2.Controls.Add(this._moveDownButton);
            panel2.Controls.Add(this._columnsListView);
            panel2.Controls.Add(this._trialBalanceCombo);
            panel2.Controls.Add(this._balanceTypeCombo);
            panel2.Controls.Add(this._columnsLabel);
            panel2.Location = new System.Drawing.Point(0, 0);
            panel2.Name = "_panelColumnSetup";
            panel2.Size = new System.Drawing.Size(792, 388);
            panel2.TabIndex = 19;

            // _trialbalanceLabel
            //
            this._trialbalanceLabel.AutoSize = true;
            this._trialbalanceLabel.Location = new System.Drawing.Point(12, 9);
            this._trialbalanceLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._trialbalanceLabel.Name = "_trialbalanceLabel";
            this._trialbalanceLabel.Size = new System.Drawing.Size(71, 13);
            this._trialbalanceLabel.TabIndex = 0;
            this._trialbalanceLabel.Text = "&Trial balance:";

            // _newPercentVarButton
            //
            this._newPercentVarButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._newPercentVarButton.AutoSize = true;
            this._newPercentVarButton.BackColor = System.Drawing.SystemColors.Control;
            this._newPercentVarButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._newPercentVarButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._newPercentVarButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._newPercentVarButton.Image = (System.Drawing.Image)App.Resources.Resources.new_p_var;
            this._newPercentVarButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._newPercentVarButton.Location = new System.Drawing.Point(489, 57);
            this._newPercentVarButton.Name = "_newPercentVarButton";
            this._newPercentVarButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._newPercentVarButton.Size = new System.Drawing.Size(87, 25);
            this._newPercentVarButton.TabIndex = 11;
            this._newPercentVarButton.Text = "&New % Var";
            this._newPercentVarButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._toolTip.SetToolTip(this._newPercentVarButton, "Add Variance");
            this._newPercentVarButton.UseVisualStyleBackColor = true;
            this._newPercentVarButton.Click += new System.EventHandler(this.NewPercentVarButton_Click);

            // _closeButton
            //
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.AutoSize = true;
            this._closeButton.BackColor = System.Drawing.SystemColors.Control;
            this._closeButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._closeButton.Location = new System.Drawing.Point(740, 363);
            this._closeButton.Name = "_closeButton";
            this._closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._closeButton.Size = new System.Drawing.Size(52, 25);
            this._closeButton.TabIndex = 17;
            this._closeButton.Text = "Close";
            this._closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTip.SetToolTip(this._closeButton, "Save Changes and Close");
            this._closeButton.UseVisualStyleBackColor = false;

            // _viewColumnsGrid
            //
            this._viewColumnsGrid.AllowDrop = true;
            this._viewColumnsGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this._viewColumnsGrid.Location = new System.Drawing.Point(261, 86);
            this._viewColumnsGrid.MainView = this._viewColumnsGridView;
            this._viewColumnsGrid.Name = "_viewColumnsGrid";
            this._viewColumnsGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemCheckEdit,
            this._repositoryItemLookUpEditColumn});
            this._viewColumnsGrid.Size = new System.Drawing.Size(495, 271);
            this._viewColumnsGrid.TabIndex = 10;
            this._viewColumnsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._viewColumnsGridView});
            this._viewColumnsGrid.DragDrop += new System.Windows.Forms.DragEventHandler(this.ViewColumnsGrid_DragDrop);
            this._viewColumnsGrid.DragOver += new System.Windows.Forms.DragEventHandler(this.ViewColumnsGrid_DragOver);

            // _viewColumnsGridView
            // 
            this._viewColumnsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumn1,
            gridColumn2,
            gridColumn3,
            gridColumn7,
            gridColumn4,
            gridColumn5,
            gridColumn9,
            gridColumn10,
            gridColumn8,
            gridColumn6});
            this._viewColumnsGridView.GridControl = this._viewColumnsGrid;
            this._viewColumnsGridView.Name = "_viewColumnsGridView";
            this._viewColumnsGridView.OptionsBehavior.FocusLeaveOnTab = true;
            this._viewColumnsGridView.OptionsCustomization.AllowColumnMoving = false;
            this._viewColumnsGridView.OptionsCustomization.AllowFilter = false;
            this._viewColumnsGridView.OptionsCustomization.AllowGroup = false;
            this._viewColumnsGridView.OptionsCustomization.AllowSort = false;
            this._viewColumnsGridView.OptionsMenu.EnableColumnMenu = false;
            this._viewColumnsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this._viewColumnsGridView.OptionsView.AllowHtmlDrawHeaders = true;
            this._viewColumnsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this._viewColumnsGridView.OptionsView.ShowGroupPanel = false;
            this._viewColumnsGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
                new DevExpress.XtraGrid.Columns.GridColumnSortInfo(gridColumn6, DevExpress.Data.ColumnSortOrder.Ascending)});
            this._viewColumnsGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.ViewColumnsGridView_ShowingEditor);
            this._viewColumnsGridView.HiddenEditor += new System.EventHandler(this.ViewColumnsGridView_HiddenEditor);
            this._viewColumnsGridView.ShownEditor += new System.EventHandler(this.ViewColumnsGridView_ShownEditor);
            this._viewColumnsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.ViewColumnsGridView_FocusedRowChanged);
            this._viewColumnsGridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ViewColumnsGridView_MouseDown);
            this._viewColumnsGridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ViewColumnsGridView_MouseUp);
            this._viewColumnsGridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ViewColumnsGridView_MouseMove);
            this._viewColumnsGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.ViewColumnsGridView_ValidatingEditor);

            // _moveRightButton
            //
            this._moveRightButton.BackColor = System.Drawing.SystemColors.Control;
            this._moveRightButton.BackgroundImage = (System.Drawing.Image)App.Resources.Resources.move_right_button_24;
            this._moveRightButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._moveRightButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._moveRightButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._moveRightButton.FlatAppearance.BorderSize = 0;
            this._moveRightButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveRightButton.Font = new System.Drawing.Font("Symbol", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this._moveRightButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._moveRightButton.Location = new System.Drawing.Point(225, 187);
            this._moveRightButton.Name = "_moveRightButton";
            this._moveRightButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._moveRightButton.Size = new System.Drawing.Size(24, 24);
            this._moveRightButton.TabIndex = 8;
            this._moveRightButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTip.SetToolTip(this._moveRightButton, "Add Column");
            this._moveRightButton.UseVisualStyleBackColor = false;
            this._moveRightButton.Click += new System.EventHandler(this.MoveRightButton_Click);

            // _viewColumnsLabel
            // 
            this._viewColumnsLabel.AutoSize = true;
            this._viewColumnsLabel.Location = new System.Drawing.Point(258, 62);
            this._viewColumnsLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._viewColumnsLabel.Name = "_viewColumnsLabel";
            this._viewColumnsLabel.Size = new System.Drawing.Size(94, 13);
            this._viewColumnsLabel.TabIndex = 9;
            this._viewColumnsLabel.Text = "&Selected columns:";

            // _moveLeftButton
            // 
            this._moveLeftButton.BackColor = System.Drawing.SystemColors.Control;
            this._moveLeftButton.BackgroundImage = (System.Drawing.Image)App.Resources.Resources.move_left_button_24;
            this._moveLeftButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._moveLeftButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._moveLeftButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._moveLeftButton.FlatAppearance.BorderSize = 0;
            this._moveLeftButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveLeftButton.Font = new System.Drawing.Font("Symbol", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this._moveLeftButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._moveLeftButton.Location = new System.Drawing.Point(225, 224);
            this._moveLeftButton.Name = "_moveLeftButton";
            this._moveLeftButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._moveLeftButton.Size = new System.Drawing.Size(24, 24);
            this._moveLeftButton.TabIndex = 16;
            this._moveLeftButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTip.SetToolTip(this._moveLeftButton, "Remove Column");
            this._moveLeftButton.UseVisualStyleBackColor = false;
            this._moveLeftButton.Click += new System.EventHandler(this.MoveLeftButton_Click);

            // _moveUpButton
            // 
            this._moveUpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._moveUpButton.BackgroundImage = (System.Drawing.Image)App.Resources.Resources.move_up_button_24;
            this._moveUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._moveUpButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._moveUpButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._moveUpButton.FlatAppearance.BorderSize = 0;
            this._moveUpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveUpButton.Location = new System.Drawing.Point(762, 187);
            this._moveUpButton.Name = "_moveUpButton";
            this._moveUpButton.Size = new System.Drawing.Size(24, 24);
            this._moveUpButton.TabIndex = 14;
            this._moveUpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTip.SetToolTip(this._moveUpButton, "Move Up");
            this._moveUpButton.UseVisualStyleBackColor = false;
            this._moveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);

            // _newDollarVarButton
            // 
            this._newDollarVarButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._newDollarVarButton.AutoSize = true;
            this._newDollarVarButton.BackColor = System.Drawing.SystemColors.Control;
            this._newDollarVarButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._newDollarVarButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._newDollarVarButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._newDollarVarButton.Image = (System.Drawing.Image)App.Resources.Resources.new_d_var;
            this._newDollarVarButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._newDollarVarButton.Location = new System.Drawing.Point(579, 57);
            this._newDollarVarButton.Name = "_newDollarVarButton";
            this._newDollarVarButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._newDollarVarButton.Size = new System.Drawing.Size(85, 25);
            this._newDollarVarButton.TabIndex = 12;
            this._newDollarVarButton.Text = "N&ew $ Var";
            this._newDollarVarButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._toolTip.SetToolTip(this._newDollarVarButton, "Add Variance");
            this._newDollarVarButton.UseVisualStyleBackColor = true;
            this._newDollarVarButton.Click += new System.EventHandler(this.NewDollarVarButton_Click);

            // _viewLabel
            // 
            this._viewLabel.AutoSize = true;
            this._viewLabel.Location = new System.Drawing.Point(258, 9);
            this._viewLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._viewLabel.Name = "_viewLabel";
            this._viewLabel.Size = new System.Drawing.Size(33, 13);
            this._viewLabel.TabIndex = 2;
            this._viewLabel.Text = "&View:";

            // _deleteVarButton
            // 
            this._deleteVarButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteVarButton.AutoSize = true;
            this._deleteVarButton.BackColor = System.Drawing.SystemColors.Control;
            this._deleteVarButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._deleteVarButton.Enabled = false;
            this._deleteVarButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._deleteVarButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._deleteVarButton.Image = (System.Drawing.Image)App.Resources.Resources.delete_red_16;
            this._deleteVarButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._deleteVarButton.Location = new System.Drawing.Point(670, 57);
            this._deleteVarButton.Name = "_deleteVarButton";
            this._deleteVarButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._deleteVarButton.Size = new System.Drawing.Size(86, 25);
            this._deleteVarButton.TabIndex = 13;
            this._deleteVarButton.Text = "&Delete Var";
            this._deleteVarButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._toolTip.SetToolTip(this._deleteVarButton, "Delete Variance");
            this._deleteVarButton.UseVisualStyleBackColor = true;
            this._deleteVarButton.Click += new System.EventHandler(this.DeleteVarianceButton_Click);

            // _optionsButton
            // 
            this._optionsButton.BackColor = System.Drawing.SystemColors.Control;
            this._optionsButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._optionsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._optionsButton.Location = new System.Drawing.Point(505, 26);
            this._optionsButton.Name = "_optionsButton";
            this._optionsButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._optionsButton.Size = new System.Drawing.Size(57, 23);
            this._optionsButton.TabIndex = 4;
            this._optionsButton.Text = "&Options";
            this._optionsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._optionsButton.UseVisualStyleBackColor = false;
            this._optionsButton.Click += new System.EventHandler(this.OptionsButton_Click);

            // _helpButton
            // 
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.BackColor = System.Drawing.SystemColors.Control;
            this._helpButton.BackgroundImage = (System.Drawing.Image)App.Resources.Resources.help_button_16;
            this._helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._helpButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._helpButton.FlatAppearance.BorderSize = 0;
            this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._helpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 1.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._helpButton.ForeColor = System.Drawing.SystemColors.Control;
            this._helpButton.Location = new System.Drawing.Point(767, 12);
            this._helpButton.Name = "_helpButton";
            this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._helpButton.Size = new System.Drawing.Size(16, 16);
            this._helpButton.TabIndex = 18;
            this._helpButton.TabStop = false;
            this._helpButton.Text = "&h";
            this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTip.SetToolTip(this._helpButton, "Help");
            this._helpButton.UseVisualStyleBackColor = true;
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);

            // _viewCombo
            // 
            this._viewCombo.BackColor = System.Drawing.SystemColors.Window;
            this._viewCombo.Cursor = System.Windows.Forms.Cursors.Default;
            this._viewCombo.DisplayMember = "Name";
            this._viewCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._viewCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._viewCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            this._viewCombo.Location = new System.Drawing.Point(261, 28);
            this._viewCombo.Name = "_viewCombo";
            this._viewCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._viewCombo.ShowToolTip = false;
            this._viewCombo.Size = new System.Drawing.Size(238, 21);
            this._viewCombo.TabIndex = 3;
            this._viewCombo.SelectedIndexChanged += new System.EventHandler(this.View_SelectedIndexChanged);

            // _moveDownButton
            // 
            this._moveDownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._moveDownButton.BackgroundImage = (System.Drawing.Image)App.Resources.Resources.move_down_button_24;
            this._moveDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._moveDownButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._moveDownButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._moveDownButton.FlatAppearance.BorderSize = 0;
            this._moveDownButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._moveDownButton.Location = new System.Drawing.Point(762, 224);
            this._moveDownButton.Name = "_moveDownButton";
            this._moveDownButton.Size = new System.Drawing.Size(24, 24);
            this._moveDownButton.TabIndex = 15;
            this._moveDownButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTip.SetToolTip(this._moveDownButton, "Move Down");
            this._moveDownButton.UseVisualStyleBackColor = false;
            this._moveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);

            // _columnsListView
            // 
            this._columnsListView.AllowDrop = true;
            this._columnsListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this._columnsListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            columnHeader1,
            columnHeader2,
            columnHeader3});
            this._columnsListView.FullRowSelect = true;
            this._columnsListView.GridLines = true;
            this._columnsListView.HideSelection = false;
            this._columnsListView.Location = new System.Drawing.Point(12, 108);
            this._columnsListView.Name = "_columnsListView";
            this._columnsListView.Size = new System.Drawing.Size(207, 249);
            this._columnsListView.TabIndex = 7;
            this._columnsListView.UseCompatibleStateImageBehavior = false;
            this._columnsListView.View = System.Windows.Forms.View.Details;
            this._columnsListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.ColumnsListView_ItemDrag);
            this._columnsListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.ColumnsListView_ItemSelectionChanged);
            this._columnsListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.ColumnsListView_DragDrop);
            this._columnsListView.DragOver += new System.Windows.Forms.DragEventHandler(this.ColumnsListView_DragOver);

            // _trialBalanceCombo
            // 
            this._trialBalanceCombo.BackColor = System.Drawing.SystemColors.Window;
            this._trialBalanceCombo.Cursor = System.Windows.Forms.Cursors.Default;
            this._trialBalanceCombo.DisplayMember = "Display";
            this._trialBalanceCombo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this._trialBalanceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._trialBalanceCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            this._trialBalanceCombo.Location = new System.Drawing.Point(12, 28);
            this._trialBalanceCombo.Name = "_trialBalanceCombo";
            this._trialBalanceCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._trialBalanceCombo.ShowToolTip = false;
            this._trialBalanceCombo.Size = new System.Drawing.Size(207, 21);
            this._trialBalanceCombo.TabIndex = 1;
            this._trialBalanceCombo.SelectedIndexChanged += new System.EventHandler(this.TrialBalance_SelectedIndexChanged);

            // _balanceTypeCombo
            // 
            this._balanceTypeCombo.BackColor = System.Drawing.SystemColors.Window;
            this._balanceTypeCombo.Cursor = System.Windows.Forms.Cursors.Default;
            this._balanceTypeCombo.DisplayMember = "Description";
            this._balanceTypeCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._balanceTypeCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            this._balanceTypeCombo.Location = new System.Drawing.Point(12, 81);
            this._balanceTypeCombo.Name = "_balanceTypeCombo";
            this._balanceTypeCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._balanceTypeCombo.ShowToolTip = false;
            this._balanceTypeCombo.Size = new System.Drawing.Size(207, 21);
            this._balanceTypeCombo.TabIndex = 6;
            this._balanceTypeCombo.SelectedIndexChanged += new System.EventHandler(this.BalanceType_SelectedIndexChanged);

            // _columnsLabel
            // 
            this._columnsLabel.AutoSize = true;
            this._columnsLabel.Location = new System.Drawing.Point(12, 62);
            this._columnsLabel.Margin = new System.Windows.Forms.Padding(3, 0, 3, 3);
            this._columnsLabel.Name = "_columnsLabel";
            this._columnsLabel.Size = new System.Drawing.Size(95, 13);
            this._columnsLabel.TabIndex = 5;
            this._columnsLabel.Text = "&Available columns:";

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(804, 400);
            this.Controls.Add(panel2);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.MinimumSize = new System.Drawing.Size(630, 430);
            this.Name = "ColumnSetupView";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Trial Balance Column Setup";
            this.Load += new System.EventHandler(this.Form_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemCheckEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemLookUpEditColumn)).EndInit();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._viewColumnsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._viewColumnsGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #region Presenter accessible members
        public TrialBalanceColumnSetupViewModel TrialBalance
        {
            // Returns null while the combo has no selection (SelectedIndex -1); otherwise the
            // selected item is cast to the view model type.
            get { return _trialBalanceCombo.SelectedIndex != -1 ? (TrialBalanceColumnSetupViewModel)_trialBalanceCombo.SelectedItem : null; }
            set { _trialBalanceCombo.SelectedItem = value; }
        }
        public IEnumerable<TrialBalanceColumnSetupViewModel> TrialBalances
        {
            set { _trialBalanceCombo.DataSource = value; }
        }
        public ITbviewEntity Tbview
        {
            get { return _viewCombo.SelectedIndex != -1 ? (ITbviewEntity)_viewCombo.SelectedItem : null; }
            set { _viewCombo.SelectedItem = value; }
        }
        public IEnumerable<ITbviewEntity> Tbviews { set { _viewCombo.DataSource = value; } }
        public BalanceTypeColumnSetupViewModel BalanceType
        {
            get { return _balanceTypeCombo.SelectedIndex != -1 ? (BalanceTypeColumnSetupViewModel)_balanceTypeCombo.SelectedItem : null; }
            set { _balanceTypeCombo.SelectedItem = value; }
        }
        public BindingList<BalanceTypeColumnSetupViewModel> BalanceTypes { set { _balanceTypeCombo.DataSource = value; } }
        /// <summary>
        /// Each assignment rebuilds the whole available-columns list.
        /// </summary>
        public IEnumerable<IColumnEntity> Columns { set { PopulateColumns(value); } }
        /// <summary>
        /// Picks the column to highlight after a rebuild. It is the first unused column, in list
        /// order, whose Id is greater than the last column selected before the rebuild; failing
        /// that, the first unused column. Example: Ids 1 to 5, the view uses 2 and 3, and 2 was
        /// selected, so 4 is chosen; if 5 was selected, nothing is greater, so 1 is chosen. When
        /// the list is non-empty, Tbview must be set.
        /// </summary>
        private void PopulateColumns(IEnumerable<IColumnEntity> columns)
        {
            var columnList = columns.ToList();
            // Read before Items.Clear, because clearing the list removes the old selection this
            // search depends on.
            var selectedColumn = SelectedColumns.LastOrDefault();
            var columnIndex = (selectedColumn != null)
                                  ? (columnList.FirstOrDefault(c => c.Id > selectedColumn.Id
                                                               && Tbview.ViewColumns.All(
                                                                   vc => vc.Column != c)) ?? columnList.FirstOrDefault(
                                                                       c => Tbview.ViewColumns.All(vc => vc.Column != c)))
                                  : columnList.FirstOrDefault(
                                      c => Tbview.ViewColumns.All(vc => vc.Column != c));

            try
            {
                // The finally block always calls EndUpdate, so the list redraws again even if
                // building an item throws.
                _columnsListView.BeginUpdate();
                _columnsListView.Items.Clear();
                foreach (var column in columnList)
                {
                    var listItem = _columnsListView.Items.Add(
                        new ListViewItem(new string[] {
                            column.Abbreviation, 
                            column.PriorPeriod.EndDate.ToString(Localizer.DateFormatShort),
                            column.Id.ToString(CultureInfo.InvariantCulture)
                            }));
                    listItem.Tag = column;
                    // Used columns are grey, and ColumnsListView_ItemSelectionChanged checks for
                    // exactly this colour to refuse selecting them.
                    if (Tbview.ViewColumns.Any(vc => vc.Column == column))
                    {
                        // This is a column of the tb view
                        listItem.ForeColor = SystemColors.GrayText;
                    }
                    else if (columnIndex == column)
                    {
                        // Selecting an item here raises ItemSelectionChanged, so the presenter's
                        // HandleColumnsChanged runs during the rebuild.
                        listItem.Selected = true;
                        listItem.Focused = true;
                        listItem.EnsureVisible();
                    }
                }
            }
            finally
            {
                _columnsListView.EndUpdate();
            }
        }

        /// <summary>
        /// Finds the first list item whose tagged column Id equals the view model's Id and resets
        /// its first cell to that entity's current Abbreviation. If no item matches, nothing
        /// changes.
        /// </summary>
        public void RefreshColumnText(ViewColumnColumnSetupViewModel viewColumnViewModel)
        {
            foreach (ListViewItem item in _columnsListView.Items)
            {
                var viewItem = (IColumnEntity)item.Tag;
                if (viewItem.Id == viewColumnViewModel.Id)
                {
                    item.Text = ((IColumnEntity)item.Tag).Abbreviation;
                    break;
                }
            }
        }

        public IEnumerable<IColumnEntity> SelectedColumns
        {
            // The query is lazy, so each enumeration reads the list's selection at that moment,
            // not when the property was read.
            get
            {
                return _columnsListView
                    .SelectedItems.Cast<ListViewItem>()
                    .Select(i => i.Tag as IColumnEntity);
            }
        }
        public FilterableBindingList<ColumnColumnSetupViewModel> SumOfBetweenAndColumns
        {
            // Shared by both lookup columns; ViewColumnsGridView_ShownEditor can swap in a
            // different list for the editor that is currently open.
            set { _repositoryItemLookUpEditColumn.DataSource = value; }
        }
        public BindingList<ViewColumnColumnSetupViewModel> ViewColumns { set { _viewColumnsGrid.DataSource = value; } }

        public ViewColumnColumnSetupViewModel SelectedViewColumn
        {
            // Null when no row is focused or when the focused row is not a
            // ViewColumnColumnSetupViewModel.
            get { return _viewColumnsGridView.GetFocusedRow() != null ? (_viewColumnsGridView.GetFocusedRow() as ViewColumnColumnSetupViewModel) : null; }
            set
            {
                // Requires the grid's DataSource to be this BindingList type, otherwise the cast
                // throws.
                var source = (BindingList<ViewColumnColumnSetupViewModel>)_viewColumnsGrid.DataSource;
                // The list index is turned into a row handle because the grid shows the rows in
                // Sequence order, not in list order.
                _viewColumnsGridView.FocusedRowHandle = _viewColumnsGridView.GetRowHandle(source.IndexOf(value));
            }
        }

        public void EnableViewColumnsEditing(bool enable)
        {
            // Also governs dragging: both ColumnsListView_ItemDrag and
            // ViewColumnsGridView_MouseMove refuse to start a drag while this is false.
            _viewColumnsGridView.OptionsBehavior.Editable = enable;
        }

        public void EnableUp(bool enable)
        {
            _moveUpButton.Enabled = enable;
        }
        public void EnableDown(bool enable)
        {
            _moveDownButton.Enabled = enable;
        }
        public void EnableRight(bool enable)
        {
            _moveRightButton.Enabled = enable;
        }
        public void EnableLeft(bool enable)
        {
            _moveLeftButton.Enabled = enable;
        }
        public void EnableAddVariance(bool enable)
        {
            // Both variance buttons are enabled and disabled together.
            _newPercentVarButton.Enabled = enable;
            _newDollarVarButton.Enabled = enable;
        }
        public void EnableDeleteVariance(bool enable)
        {
            _deleteVarButton.Enabled = enable;
        }

        /// <summary>
        /// Scans from the last item to the first and selects every match, so with duplicate Ids the
        /// lowest index ends selected. Each change of SelectedIndex can raise
        /// View_SelectedIndexChanged. If nothing matches, the current selection stays.
        /// </summary>
        public void SetTbView(ITbviewEntity view)
        {
            for (int index = _viewCombo.Items.Count - 1; index >= 0; index--)
            {
                var item = _viewCombo.Items[index] as ITbviewEntity;
                if (item != null && item.Id == view.Id)
                {
                    _viewCombo.SelectedIndex = index;
                }
            }
        }
        #endregion

        public ColumnSetupView()
        {
            InitializeComponent();
        }

        #region Overrides
        /// <summary>
        /// The presenter is disposed with the form, but only on an explicit dispose (isDisposing
        /// true).
        /// </summary>
        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing && _presenter != null)
            {
                _presenter.Dispose();
            }
            
            base.Dispose(isDisposing);
        }

        #region Scale ListView

        /// <summary>
        /// Multiplies each header width by the horizontal factor and rounds it. For example, 80 at
        /// 1.5 gives 120, and 35 at 1.25 gives 43.75, which rounds to 44.
        /// </summary>
        private void ScaleListViewColumns(ListView listview, SizeF factor)
        {
            foreach(ColumnHeader column in listview.Columns)
            {
                column.Width = (int)Math.Round(column.Width * factor.Width);
            }
        }
        #endregion
        protected override void ScaleControl(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            base.ScaleControl(factor, specified);

            // Runs after the base scaling, so the list's header widths follow the same DPI factor
            // as the rest of the form.
            ScaleListViewColumns(_columnsListView, factor);
        }

        #endregion

        #region Event Handlers
        private void Form_Load(System.Object eventSender, System.EventArgs eventArgs)
        {
            Icon = CommonUI.GlobalResources.MainIcon;

            // Runs after InitializeComponent, so localized texts replace the designer's English
            // captions and tooltips.
            LoadLocale();
        }

        /// <summary>
        /// If any lookup throws, the exception is traced and the remaining assignments are skipped.
        /// Texts already set stay localized and the rest keep their designer values.
        /// </summary>
        private void LoadLocale()
        {
            try
            {
                this.Text = Localizer.GetFormText(FormId, 1830);
                this._trialbalanceLabel.Text = Localizer.GetFormText(FormId, 1835);
                this._columnsLabel.Text = Localizer.GetFormText(FormId, 1840);
                this._viewLabel.Text = Localizer.GetFormText(FormId, 1845);
                this._viewColumnsLabel.Text = Localizer.GetFormText(FormId, 1850);
                this._optionsButton.Text = Localizer.GetFormText(FormId, 1860);
                this._newPercentVarButton.Text = Localizer.GetFormText(FormId, 1864);
                this._newDollarVarButton.Text = Localizer.GetFormText(FormId, 1865);
                this._deleteVarButton.Text = Localizer.GetFormText(FormId, 1870);
                this._closeButton.Text = Localizer.GetFormText(FormId, 1880);
                this._helpButton.Text = Localizer.GetFormText(FormId, 1885);

                this._toolTip.SetToolTip(this._moveRightButton, Localizer.GetTooltipText(66));
                this._toolTip.SetToolTip(this._moveLeftButton, Localizer.GetTooltipText(67));
                // Both variance buttons share tooltip text 68.
                this._toolTip.SetToolTip(this._newPercentVarButton, Localizer.GetTooltipText(68));
                this._toolTip.SetToolTip(this._newDollarVarButton, Localizer.GetTooltipText(68));
                this._toolTip.SetToolTip(this._deleteVarButton, Localizer.GetTooltipText(69));
                this._toolTip.SetToolTip(this._closeButton, Localizer.GetTooltipText(71));
                this._toolTip.SetToolTip(this._helpButton, Localizer.GetTooltipText(72));
                this._toolTip.SetToolTip(this._moveUpButton, Localizer.GetTooltipText(73));
                this._toolTip.SetToolTip(this._moveDownButton, Localizer.GetTooltipText(74));

            } catch (Exception exc) {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
        }

        /// <summary>
        /// Any exception from the presenter is swallowed, so the combo keeps its new selection
        /// whatever the presenter did.
        /// </summary>
        private void TrialBalance_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleTrialBalanceChanged();
            }
            catch
            {
            }
        }
        public void View_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleTbviewChanged();
            }
            catch
            {
            }
        }
        public void BalanceType_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                _presenter.HandleBalanceTypeChanged();
            }
            catch
            {
            }
        }
        private void ColumnsListView_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            try
            {
                // Clearing Selected raises ItemSelectionChanged again, this time with Selected
                // false, which takes the else branch and still notifies the presenter.
                if (e.Item.Selected && e.Item.ForeColor == SystemColors.GrayText)
                {
                    // Cannot select a used column
                    e.Item.Selected = false;
                }
                else
                {
                    _presenter.HandleColumnsChanged();
                }
            }
            catch
            {
            }
        }
        private void ViewColumnsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            try
            {
                _presenter.HandleViewColumnsChanged();
            }
            catch
            {
            }
        }

        private void ViewColumnsGridView_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // The presenter decides per field name; returning true cancels opening the editor
                // for that cell.
                e.Cancel = _presenter.HandleViewColumnsShowingEditor(_viewColumnsGridView.FocusedColumn.FieldName);
            }
            catch
            {
            }
        }
        private void ViewColumnsGridView_ShownEditor(object sender, System.EventArgs e)
        {
            try
            {
                object data;
                // The presenter may supply field-specific data. When the open editor is a
                // LookUpEdit, it replaces that editor's list; otherwise the data is ignored.
                _presenter.HandleViewColumnsShownEditor(_viewColumnsGridView.FocusedColumn.FieldName, out data);
                if (data != null)
                {
                    var edit = _viewColumnsGridView.ActiveEditor as LookUpEdit;
                    if (edit != null)
                    {
                        edit.Properties.DataSource = data;
                    }
                }
            }
            catch
            {
            }
        }
        private void ViewColumnsGridView_HiddenEditor(object sender, System.EventArgs e)
        {
            try
            {
                // Tells the presenter, by field name, that editing of the focused cell has ended.
                _presenter.HandleViewColumnsHiddenEditor(_viewColumnsGridView.FocusedColumn.FieldName);
            }
            catch
            {
            }
        }
        private void ViewColumnsGridView_ValidatingEditor(object sender, DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                // The new value is checked against the focused row and field before it is
                // committed. On failure, all messages are joined into the editor's error text.
                var result = _presenter.HandleViewColumnsValidate(SelectedViewColumn, _viewColumnsGridView.FocusedColumn.FieldName, e.Value);
                if (!result.IsValid)
                {
                    e.Valid = false;
                    e.ErrorText = result.AccumulateMessages();
                }
            }
            catch
            {
            }
        }
        private void MoveRightButton_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Passes the lazy SelectedColumns query, so the presenter sees the list's
                // selection as it is when it enumerates.
                _presenter.HandleMoveRight(SelectedColumns);
            }
            catch
            {
            }
        }
        private void MoveLeftButton_Click(object sender, System.EventArgs e)
        {

            try
            {
                // Only the focused grid row is removed, wrapped in a list so the call matches the
                // multi-row drag-drop path. With no focused row, the list holds a single null.
                _presenter.HandleMoveLeft(new List<ViewColumnColumnSetupViewModel>() { SelectedViewColumn });
            }
            catch
            {
            }
        }
        private void MoveUpButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                // BeginSort and EndSort bracket the change so the grid re-sorts on Sequence once,
                // after the presenter has updated both rows.
                _viewColumnsGridView.BeginSort();
                var rowAbove = _viewColumnsGridView.GetRow(_viewColumnsGridView.FocusedRowHandle - 1) as ViewColumnColumnSetupViewModel;
                var focusedRow = _viewColumnsGridView.GetFocusedRow() as ViewColumnColumnSetupViewModel;
                // The pair is passed upper row first, the same order MoveDownButton_Click uses.
                _presenter.HandleMoveUpDown(rowAbove, focusedRow);
                _viewColumnsGridView.EndSort();
                // After the re-sort, scrolls so the focused row stays in view.
                _viewColumnsGridView.MakeRowVisible(_viewColumnsGridView.FocusedRowHandle);
            }
            catch
            {
            }
        }

        private void MoveDownButton_Click(object sender, System.EventArgs e)
        {
            try
            {
                _viewColumnsGridView.BeginSort();
                var focusedRow = _viewColumnsGridView.GetFocusedRow() as ViewColumnColumnSetupViewModel;
                var rowBelow = _viewColumnsGridView.GetRow(_viewColumnsGridView.FocusedRowHandle + 1) as ViewColumnColumnSetupViewModel;
                // Mirrors MoveUpButton_Click, with the focused row as the upper row and the row
                // below it as the lower row.
                _presenter.HandleMoveUpDown(focusedRow, rowBelow);
                _viewColumnsGridView.EndSort();
                _viewColumnsGridView.MakeRowVisible(_viewColumnsGridView.FocusedRowHandle);
            }
            catch
            {
            }
        }

        private void ColumnsListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            try
            {
                if (!_viewColumnsGridView.OptionsBehavior.Editable) { return; }
                // ToList yields exactly a List<IColumnEntity>, the type that
                // ViewColumnsGrid_DragOver and ViewColumnsGrid_DragDrop ask the data object for.
                // The list also fixes the selection at the moment the drag starts.
                _columnsListView.DoDragDrop(SelectedColumns.ToList(), DragDropEffects.Move);
            }
            catch
            {
            }
        }
        private void ViewColumnsGrid_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Only a payload of that exact list type is accepted; anything else, including the
                // grid's own drag, shows no drop effect.
                var selectedColumns = e.Data.GetData(typeof(List<IColumnEntity>)) as IEnumerable<IColumnEntity>;
                e.Effect = selectedColumns != null ? DragDropEffects.Move : DragDropEffects.None;

            }
            catch
            {
            }
        }
        private void ViewColumnsGrid_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                var selectedColumns = e.Data.GetData(typeof(List<IColumnEntity>)) as IEnumerable<IColumnEntity>;

                if (selectedColumns != null)
                {
                    // A drop acts like the right-arrow button; where on the grid the columns are
                    // dropped is not used.
                    _presenter.HandleMoveRight(selectedColumns);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Press point of a possible grid drag. It is set on a left press and cleared on any other
        /// button, on mouse up, or once the drag has started; MouseMove only drags while it holds a
        /// value.
        /// </summary>
        private Point? _dragStartPoint;
        private void ViewColumnsGridView_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    _dragStartPoint = new Point(e.X, e.Y);
                } else
                {
                    _dragStartPoint = null;
                }
            }
            catch
            {
            }
        }
        private void ViewColumnsGridView_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                _dragStartPoint = null;
            }
            catch
            {
            }
        }
        private void ViewColumnsGridView_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // A drag starts only once the pointer leaves a DragSize box centred on the press
                // point. Example: with DragSize 4x4 and a press at (100,50), the box covers x 98
                // to 101 and y 48 to 51, so (101,51) does nothing and (102,50) starts the drag.
                if (e.Button == MouseButtons.Left && _dragStartPoint.HasValue)
                {
                    // User is dragging and we've already started
                    var dragRect = new Rectangle(new Point(_dragStartPoint.Value.X - SystemInformation.DragSize.Width / 2,
                            _dragStartPoint.Value.Y - SystemInformation.DragSize.Height / 2), SystemInformation.DragSize);

                    // If we've not left the drag area, then do nothing
                    if (dragRect.Contains(new Point(e.X, e.Y))) { return; }

                    // Drag only if we're in edit mode (and even then, the initial select doesn't count)
                    if (!_viewColumnsGridView.OptionsBehavior.Editable) { return; }

                    // The payload type matches what ColumnsListView_DragOver and
                    // ColumnsListView_DragDrop look for. Clearing the start point prevents a
                    // second drag on the same press, and Handled keeps the grid from also
                    // processing this move.
                    _viewColumnsGrid.DoDragDrop(new List<ViewColumnColumnSetupViewModel>() { SelectedViewColumn }, DragDropEffects.Move);
                    _dragStartPoint = null;
                    DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
            catch
            {
            }
        }
        private void ColumnsListView_DragOver(object sender, DragEventArgs e)
        {
            try
            {
                // Accepts only view columns dragged from the grid, so a drag that starts in the
                // list cannot be dropped back onto it.
                var viewColumns = e.Data.GetData(typeof(List<ViewColumnColumnSetupViewModel>)) as IEnumerable<ViewColumnColumnSetupViewModel>;
                e.Effect = viewColumns != null ? DragDropEffects.Move : DragDropEffects.None;
            }
            catch
            {
            }
        }

        private void ColumnsListView_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                var viewColumns = e.Data.GetData(typeof(List<ViewColumnColumnSetupViewModel>)) as IEnumerable<ViewColumnColumnSetupViewModel>;
                if (viewColumns != null)
                {
                    // A drop acts like the left-arrow button, but with whatever rows the payload
                    // carries.
                    _presenter.HandleMoveLeft(viewColumns);
                }
            }
            catch
            {
            }
        }
        private void NewDollarVarButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The presenter adds the variance row; focus then moves to the grid so the new row
                // can be edited right away.
                _presenter.HandleAddDollarVariance();
                // Focus on the columns grid so the user can modify the new column
                _viewColumnsGrid.Focus();
            }
            catch
            {
            }
        }
        private void NewPercentVarButton_Click(object sender, EventArgs e)
        {
            try
            {
                _presenter.HandleAddPercentVariance();
                // Focus on the columns grid so the user can modify the new column
                _viewColumnsGrid.Focus();
            }
            catch
            {
            }
        }

        private void DeleteVarianceButton_Click(object sender, EventArgs e)
        {
            try
            {
                // Deleting a variance goes through the same presenter call as removing the focused
                // row with the left-arrow button.
                _presenter.HandleMoveLeft(new List<ViewColumnColumnSetupViewModel>() { SelectedViewColumn });
            }
            catch
            {
            }
        }
        private void HelpButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The same topic opens from this button and from F1, which raises HelpRequested.
                Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath,
                                              140); //Trial Balance Column Setup/Define the Column Sequence
            }
            catch
            {
            }
        }
        private void OptionsButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The presenter handles the view options; this handler only forwards the click.
                _presenter.HandleTbviewSetup();
            }
            catch
            {
            }
        }
        private void Form_HelpRequested(object sender, System.Windows.Forms.HelpEventArgs hlpevent)
        {
            try
            {
                Galdalin.CommonLibrary.HTML5Help.Html5Help.GetHelpTopic(Galdalin.CommonLibrary.HTML5Help.Html5Help.GetMainHelpPath, 140); //Trial Balance Column Setup/Define the Column Sequence
            }
            catch
            {
            }
        }
        #endregion
    }
}
#pragma warning restore 1591
