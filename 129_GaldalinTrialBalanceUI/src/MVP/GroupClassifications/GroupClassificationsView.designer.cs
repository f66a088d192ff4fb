namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    using App.Resources;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class GroupClassificationsView : System.Windows.Forms.Form, IGroupClassificationsView
    {
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraGrid.Columns.GridColumn _hasSubGroupsColumn = new global::DevExpress.XtraGrid.Columns.GridColumn();
            this._toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this._promoteSubGroupButton = new System.Windows.Forms.Button();
            this._downButton = new System.Windows.Forms.Button();
            this._upButton = new System.Windows.Forms.Button();
            this._mainMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._addGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._addSubGroupMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._deleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._renameMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._stripSeparator = new System.Windows.Forms.ToolStripSeparator();
            this._copyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._cutMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._classificationsButton = new System.Windows.Forms.Button();
            this._helpButton = new System.Windows.Forms.Button();
            this._closeButton = new System.Windows.Forms.Button();
            this._renameButton = new System.Windows.Forms.Button();
            this._newButton = new System.Windows.Forms.Button();
            this._deleteButton = new System.Windows.Forms.Button();
            this._picture = new System.Windows.Forms.PictureBox();
            this._popupMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._gridsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._groupPanel = new System.Windows.Forms.Panel();
            this._groupLabel = new System.Windows.Forms.Label();
            this._groupGrid = new DevExpress.XtraGrid.GridControl();
            this._groupGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._groupIndexColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupFirstLevelIndexTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._groupNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupNameTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._groupAccountClassColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupAccountClassLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._groupRatioColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupRatioClassLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._groupM3OptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupM3OptionLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._groupSendToTaxColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupSendToTaxLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._groupSequenceColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._groupGridGroupBox = new System.Windows.Forms.Panel();
            this._subGroupPanel = new System.Windows.Forms.Panel();
            this._subGroupLabel = new System.Windows.Forms.Label();
            this._subGroupGrid = new DevExpress.XtraGrid.GridControl();
            this._subGroupGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._subGroupSecondLevelIndexColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._subGroupSecondLevelIndexTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._subGroupNameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._subGroupNameTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._subGroupAccountClassColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._subGroupAccountClassLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._subGroupRatioColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._subGroupRatioClassLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._subGridM3OptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._subGroupM3OptionLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._subGroupSendToTaxColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._subGroupSendToTaxLookUpEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._subGoupSequenceColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._buttonsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._buttonsLeftPanel = new System.Windows.Forms.Panel();
            this._buttonsMiddlePanel = new System.Windows.Forms.Panel();
            this._buttonsRightPanel = new System.Windows.Forms.Panel();
            this._mainMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._picture)).BeginInit();
            this._gridsTableLayoutPanel.SuspendLayout();
            this._groupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._groupGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupFirstLevelIndexTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupNameTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupAccountClassLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupRatioClassLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupM3OptionLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupSendToTaxLookUpEdit)).BeginInit();
            this._groupGridGroupBox.SuspendLayout();
            this._subGroupPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupSecondLevelIndexTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupNameTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupAccountClassLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupRatioClassLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupM3OptionLookUpEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupSendToTaxLookUpEdit)).BeginInit();
            this._buttonsTableLayoutPanel.SuspendLayout();
            this._buttonsLeftPanel.SuspendLayout();
            this._buttonsMiddlePanel.SuspendLayout();
            this._buttonsRightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _hasSubGroupsColumn
            // 
            _hasSubGroupsColumn.FieldName = "HasSubGroups";
            _hasSubGroupsColumn.ImageAlignment = System.Drawing.StringAlignment.Center;
            _hasSubGroupsColumn.MinWidth = 15;
            _hasSubGroupsColumn.Name = "_hasSubGroupsColumn";
            _hasSubGroupsColumn.OptionsColumn.AllowEdit = false;
            _hasSubGroupsColumn.OptionsColumn.AllowFocus = false;
            _hasSubGroupsColumn.OptionsColumn.AllowIncrementalSearch = false;
            _hasSubGroupsColumn.OptionsColumn.AllowMove = false;
            _hasSubGroupsColumn.OptionsColumn.AllowShowHide = false;
            _hasSubGroupsColumn.OptionsColumn.AllowSize = false;
            _hasSubGroupsColumn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            _hasSubGroupsColumn.OptionsColumn.ReadOnly = true;
            _hasSubGroupsColumn.OptionsColumn.ShowCaption = false;
            _hasSubGroupsColumn.OptionsColumn.ShowInCustomizationForm = false;
            _hasSubGroupsColumn.OptionsColumn.ShowInExpressionEditor = false;
            _hasSubGroupsColumn.OptionsColumn.TabStop = false;
            _hasSubGroupsColumn.Visible = true;
            _hasSubGroupsColumn.VisibleIndex = 0;
            _hasSubGroupsColumn.Width = 15;
            // 
            // _promoteSubGroupButton
            // 
            this._promoteSubGroupButton.BackColor = System.Drawing.SystemColors.Control;
            this._promoteSubGroupButton.BackgroundImage = global::App.Resources.Resources.promote_subgroup_24;
            this._promoteSubGroupButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._promoteSubGroupButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._promoteSubGroupButton.FlatAppearance.BorderSize = 0;
            this._promoteSubGroupButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._promoteSubGroupButton.Font = new System.Drawing.Font("Symbol", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this._promoteSubGroupButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._promoteSubGroupButton.Location = new System.Drawing.Point(6, 186);
            this._promoteSubGroupButton.Margin = new System.Windows.Forms.Padding(4);
            this._promoteSubGroupButton.Name = "_promoteSubGroupButton";
            this._promoteSubGroupButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._promoteSubGroupButton.Size = new System.Drawing.Size(36, 36);
            this._promoteSubGroupButton.TabIndex = 2;
            this._promoteSubGroupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTipMain.SetToolTip(this._promoteSubGroupButton, "Create Group from Subgroup");
            this._promoteSubGroupButton.UseVisualStyleBackColor = false;
            this._promoteSubGroupButton.Click += new System.EventHandler(this.PromoteSubGroupButton_Click);
            // 
            // _downButton
            // 
            this._downButton.BackColor = System.Drawing.SystemColors.Control;
            this._downButton.BackgroundImage = global::App.Resources.Resources.move_down_button_24;
            this._downButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._downButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._downButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._downButton.FlatAppearance.BorderSize = 0;
            this._downButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._downButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._downButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._downButton.Location = new System.Drawing.Point(6, 336);
            this._downButton.Margin = new System.Windows.Forms.Padding(4);
            this._downButton.Name = "_downButton";
            this._downButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._downButton.Size = new System.Drawing.Size(36, 36);
            this._downButton.TabIndex = 4;
            this._downButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTipMain.SetToolTip(this._downButton, "Move down");
            this._downButton.UseVisualStyleBackColor = false;
            this._downButton.Click += new System.EventHandler(this.DownButton_Click);
            // 
            // _upButton
            // 
            this._upButton.BackColor = System.Drawing.SystemColors.Control;
            this._upButton.BackgroundImage = global::App.Resources.Resources.move_up_button_24;
            this._upButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._upButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._upButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._upButton.FlatAppearance.BorderSize = 0;
            this._upButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._upButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this._upButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._upButton.Location = new System.Drawing.Point(6, 261);
            this._upButton.Margin = new System.Windows.Forms.Padding(4);
            this._upButton.Name = "_upButton";
            this._upButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._upButton.Size = new System.Drawing.Size(36, 36);
            this._upButton.TabIndex = 3;
            this._upButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._toolTipMain.SetToolTip(this._upButton, "Move up");
            this._upButton.UseVisualStyleBackColor = false;
            this._upButton.Click += new System.EventHandler(this.UpButton_Click);
            // 
            // _mainMenu
            // 
            this._mainMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._addGroupMenuItem,
            this._addSubGroupMenuItem,
            this._deleteMenuItem,
            this._renameMenuItem,
            this._stripSeparator,
            this._copyMenuItem,
            this._cutMenuItem,
            this._pasteMenuItem});
            this._mainMenu.Name = "_mainMenu";
            this._mainMenu.Size = new System.Drawing.Size(217, 220);
            // 
            // _addGroupMenuItem
            // 
            this._addGroupMenuItem.Name = "_addGroupMenuItem";
            this._addGroupMenuItem.Size = new System.Drawing.Size(216, 30);
            this._addGroupMenuItem.Text = "Add Group";
            this._addGroupMenuItem.Click += new System.EventHandler(this.AddGroupMenuItem_Click);
            // 
            // _addSubGroupMenuItem
            // 
            this._addSubGroupMenuItem.Name = "_addSubGroupMenuItem";
            this._addSubGroupMenuItem.Size = new System.Drawing.Size(216, 30);
            this._addSubGroupMenuItem.Text = "Add Subgroup";
            this._addSubGroupMenuItem.Click += new System.EventHandler(this.AddSubGroupMenuItem_Click);
            // 
            // _deleteMenuItem
            // 
            this._deleteMenuItem.Name = "_deleteMenuItem";
            this._deleteMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this._deleteMenuItem.Size = new System.Drawing.Size(216, 30);
            this._deleteMenuItem.Text = "Delete";
            this._deleteMenuItem.Click += new System.EventHandler(this.DeleteMenuItem_Click);
            // 
            // _renameMenuItem
            // 
            this._renameMenuItem.Name = "_renameMenuItem";
            this._renameMenuItem.Size = new System.Drawing.Size(216, 30);
            this._renameMenuItem.Text = "Rename";
            this._renameMenuItem.Click += new System.EventHandler(this.RenameMenuItem_Click);
            // 
            // _stripSeparator
            // 
            this._stripSeparator.Name = "_stripSeparator";
            this._stripSeparator.Size = new System.Drawing.Size(213, 6);
            // 
            // _copyMenuItem
            // 
            this._copyMenuItem.Enabled = false;
            this._copyMenuItem.Name = "_copyMenuItem";
            this._copyMenuItem.ShortcutKeyDisplayString = "";
            this._copyMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this._copyMenuItem.Size = new System.Drawing.Size(216, 30);
            this._copyMenuItem.Text = "C&opy";
            this._copyMenuItem.Click += new System.EventHandler(this.CopyMenuItem_Click);
            // 
            // _cutMenuItem
            // 
            this._cutMenuItem.Enabled = false;
            this._cutMenuItem.Name = "_cutMenuItem";
            this._cutMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this._cutMenuItem.Size = new System.Drawing.Size(216, 30);
            this._cutMenuItem.Text = "C&ut";
            this._cutMenuItem.Click += new System.EventHandler(this.CutMenuItem_Click);
            // 
            // _pasteMenuItem
            // 
            this._pasteMenuItem.Enabled = false;
            this._pasteMenuItem.Name = "_pasteMenuItem";
            this._pasteMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this._pasteMenuItem.Size = new System.Drawing.Size(216, 30);
            this._pasteMenuItem.Text = "&Paste";
            this._pasteMenuItem.Click += new System.EventHandler(this.PasteMenuItem_Click);
            // 
            // _classificationsButton
            // 
            this._classificationsButton.BackColor = System.Drawing.SystemColors.Control;
            this._classificationsButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._classificationsButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._classificationsButton.Location = new System.Drawing.Point(3, 0);
            this._classificationsButton.Margin = new System.Windows.Forms.Padding(4);
            this._classificationsButton.Name = "_classificationsButton";
            this._classificationsButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._classificationsButton.Size = new System.Drawing.Size(168, 33);
            this._classificationsButton.TabIndex = 10;
            this._classificationsButton.Text = "Cla&ssifications...";
            this._classificationsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._classificationsButton.UseVisualStyleBackColor = false;
            this._classificationsButton.Click += new System.EventHandler(this.ClassificationsButton_Click);
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.BackColor = System.Drawing.SystemColors.Control;
            this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._helpButton.Location = new System.Drawing.Point(444, 0);
            this._helpButton.Margin = new System.Windows.Forms.Padding(4);
            this._helpButton.Name = "_helpButton";
            this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._helpButton.Size = new System.Drawing.Size(90, 33);
            this._helpButton.TabIndex = 9;
            this._helpButton.Text = "&Help";
            this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._helpButton.UseVisualStyleBackColor = false;
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.BackColor = System.Drawing.SystemColors.Control;
            this._closeButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._closeButton.Location = new System.Drawing.Point(345, 0);
            this._closeButton.Margin = new System.Windows.Forms.Padding(4);
            this._closeButton.Name = "_closeButton";
            this._closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._closeButton.Size = new System.Drawing.Size(90, 33);
            this._closeButton.TabIndex = 8;
            this._closeButton.Text = "&Close";
            this._closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._closeButton.UseVisualStyleBackColor = false;
            // 
            // _renameButton
            // 
            this._renameButton.BackColor = System.Drawing.SystemColors.Control;
            this._renameButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._renameButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._renameButton.Location = new System.Drawing.Point(98, 0);
            this._renameButton.Margin = new System.Windows.Forms.Padding(4);
            this._renameButton.Name = "_renameButton";
            this._renameButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._renameButton.Size = new System.Drawing.Size(90, 33);
            this._renameButton.TabIndex = 6;
            this._renameButton.Text = "&Rename";
            this._renameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._renameButton.UseVisualStyleBackColor = false;
            this._renameButton.Click += new System.EventHandler(this.RenameButton_Click);
            // 
            // _newButton
            // 
            this._newButton.BackColor = System.Drawing.SystemColors.Control;
            this._newButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._newButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._newButton.Location = new System.Drawing.Point(3, 0);
            this._newButton.Margin = new System.Windows.Forms.Padding(4);
            this._newButton.Name = "_newButton";
            this._newButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._newButton.Size = new System.Drawing.Size(90, 33);
            this._newButton.TabIndex = 5;
            this._newButton.Text = "&New";
            this._newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._newButton.UseVisualStyleBackColor = false;
            this._newButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // _deleteButton
            // 
            this._deleteButton.BackColor = System.Drawing.SystemColors.Control;
            this._deleteButton.Cursor = System.Windows.Forms.Cursors.Default;
            this._deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
            this._deleteButton.Location = new System.Drawing.Point(194, 0);
            this._deleteButton.Margin = new System.Windows.Forms.Padding(4);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._deleteButton.Size = new System.Drawing.Size(90, 33);
            this._deleteButton.TabIndex = 7;
            this._deleteButton.Text = "&Delete";
            this._deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this._deleteButton.UseVisualStyleBackColor = false;
            this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _picture
            // 
            this._picture.BackColor = System.Drawing.SystemColors.Control;
            this._picture.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this._picture.Cursor = System.Windows.Forms.Cursors.Default;
            this._picture.Location = new System.Drawing.Point(177, 0);
            this._picture.Margin = new System.Windows.Forms.Padding(4);
            this._picture.Name = "_picture";
            this._picture.Size = new System.Drawing.Size(38, 34);
            this._picture.TabIndex = 12;
            this._picture.TabStop = false;
            this._picture.Visible = false;
            // 
            // _popupMenu
            // 
            this._popupMenu.ImageScalingSize = new System.Drawing.Size(24, 24);
            this._popupMenu.Name = "_popupMenu";
            this._popupMenu.Size = new System.Drawing.Size(74, 4);
            this._popupMenu.Closing += new ToolStripDropDownClosingEventHandler(this.popupMenu_Closing);
            this._popupMenu.Opening += new System.ComponentModel.CancelEventHandler(this.popupMenu_Opening);
            // 
            // _gridsTableLayoutPanel
            // 
            this._gridsTableLayoutPanel.ColumnCount = 3;
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 63F));
            this._gridsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._gridsTableLayoutPanel.Controls.Add(this._groupPanel, 0, 0);
            this._gridsTableLayoutPanel.Controls.Add(this._groupGridGroupBox, 1, 0);
            this._gridsTableLayoutPanel.Controls.Add(this._subGroupPanel, 2, 0);
            this._gridsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._gridsTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._gridsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this._gridsTableLayoutPanel.Name = "_gridsTableLayoutPanel";
            this._gridsTableLayoutPanel.Padding = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._gridsTableLayoutPanel.RowCount = 1;
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._gridsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 618F));
            this._gridsTableLayoutPanel.Size = new System.Drawing.Size(1412, 634);
            this._gridsTableLayoutPanel.TabIndex = 13;
            // 
            // _groupPanel
            // 
            this._groupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupPanel.Controls.Add(this._groupLabel);
            this._groupPanel.Controls.Add(this._groupGrid);
            this._groupPanel.Location = new System.Drawing.Point(8, 4);
            this._groupPanel.Margin = new System.Windows.Forms.Padding(4, 4, 0, 0);
            this._groupPanel.Name = "_groupPanel";
            this._groupPanel.Size = new System.Drawing.Size(666, 630);
            this._groupPanel.TabIndex = 0;
            // 
            // _groupLabel
            // 
            this._groupLabel.AutoSize = true;
            this._groupLabel.Location = new System.Drawing.Point(6, 6);
            this._groupLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._groupLabel.Name = "_groupLabel";
            this._groupLabel.Size = new System.Drawing.Size(62, 20);
            this._groupLabel.TabIndex = 1;
            this._groupLabel.Text = "Groups";
            // 
            // _groupGrid
            // 
            this._groupGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupGrid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this._groupGrid.Location = new System.Drawing.Point(0, 33);
            this._groupGrid.MainView = this._groupGridView;
            this._groupGrid.Margin = new System.Windows.Forms.Padding(4);
            this._groupGrid.Name = "_groupGrid";
            this._groupGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._groupAccountClassLookUpEdit,
            this._groupNameTextEdit,
            this._groupFirstLevelIndexTextEdit,
            this._groupSendToTaxLookUpEdit,
            this._groupM3OptionLookUpEdit,
            this._groupRatioClassLookUpEdit});
            this._groupGrid.Size = new System.Drawing.Size(653, 592);
            this._groupGrid.TabIndex = 0;
            this._groupGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._groupGridView});
            this._groupGrid.Enter += new System.EventHandler(this.GroupGrid_FocusEnter);
            // 
            // _groupGridView
            // 
            this._groupGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            _hasSubGroupsColumn,
            this._groupIndexColumn,
            this._groupNameColumn,
            this._groupAccountClassColumn,
            this._groupRatioColumn,
            this._groupM3OptionColumn,
            this._groupSendToTaxColumn,
            this._groupSequenceColumn});
            this._groupGridView.GridControl = this._groupGrid;
            this._groupGridView.Name = "_groupGridView";
            this._groupGridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this._groupGridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            this._groupGridView.OptionsBehavior.AllowFixedGroups = DefaultBoolean.False;
            this._groupGridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this._groupGridView.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this._groupGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this._groupGridView.OptionsCustomization.AllowColumnMoving = false;
            this._groupGridView.OptionsCustomization.AllowFilter = false;
            this._groupGridView.OptionsCustomization.AllowGroup = false;
            this._groupGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._groupGridView.OptionsCustomization.AllowSort = false;
            this._groupGridView.OptionsDetail.AllowZoomDetail = false;
            this._groupGridView.OptionsDetail.EnableMasterViewMode = false;
            this._groupGridView.OptionsDetail.ShowDetailTabs = false;
            this._groupGridView.OptionsDetail.SmartDetailExpand = false;
            this._groupGridView.OptionsFind.AllowFindPanel = false;
            this._groupGridView.OptionsLayout.Columns.AddNewColumns = false;
            this._groupGridView.OptionsLayout.Columns.RemoveOldColumns = false;
            this._groupGridView.OptionsLayout.StoreAllOptions = true;
            this._groupGridView.OptionsMenu.EnableColumnMenu = false;
            this._groupGridView.OptionsMenu.EnableFooterMenu = false;
            this._groupGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this._groupGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this._groupGridView.OptionsMenu.ShowAutoFilterRowItem = false;
            this._groupGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this._groupGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this._groupGridView.OptionsMenu.ShowSplitItem = false;
            this._groupGridView.OptionsView.ShowGroupPanel = false;
            this._groupGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this._groupSequenceColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this._groupGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.GroupGrid_RowClicked);
            this._groupGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.GroupGrid_ShowingEditor);
            this._groupGridView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.GroupGrid_InitNewRow);
            this._groupGridView.HiddenEditor += new System.EventHandler(this.GroupGrid_HiddenEditor);
            this._groupGridView.ShownEditor += new System.EventHandler(this.GroupGrid_ShownEditor);
            this._groupGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.GroupGrid_FocusedRowChanged);
            this._groupGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.GroupGrid_CellValueChanged);
            this._groupGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.GroupGrid_InvalidRowException);
            this._groupGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.GroupGrid_ValidateRow);
            this._groupGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.GroupGrid_RowUpdated);
            this._groupGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.GroupGrid_ValidatingEditor);
            this._groupGridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.GroupGrid_InvalidValueException);
            // 
            // _groupIndexColumn
            // 
            this._groupIndexColumn.Caption = "Index";
            this._groupIndexColumn.ColumnEdit = this._groupFirstLevelIndexTextEdit;
            this._groupIndexColumn.FieldName = "FirstLevelIndex";
            this._groupIndexColumn.MinWidth = 70;
            this._groupIndexColumn.Name = "_groupIndexColumn";
            this._groupIndexColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._groupIndexColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._groupIndexColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._groupIndexColumn.OptionsColumn.AllowMove = false;
            this._groupIndexColumn.OptionsColumn.AllowShowHide = false;
            this._groupIndexColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._groupIndexColumn.Visible = true;
            this._groupIndexColumn.VisibleIndex = 1;
            this._groupIndexColumn.Width = 70;
            // 
            // _groupFirstLevelIndexTextEdit
            // 
            this._groupFirstLevelIndexTextEdit.AllowNullInput = DefaultBoolean.True;
            this._groupFirstLevelIndexTextEdit.AutoHeight = false;
            this._groupFirstLevelIndexTextEdit.Mask.EditMask = ">";
            this._groupFirstLevelIndexTextEdit.Mask.ShowPlaceHolders = false;
            this._groupFirstLevelIndexTextEdit.MaxLength = 32;
            this._groupFirstLevelIndexTextEdit.Name = "_groupFirstLevelIndexTextEdit";
            this._groupFirstLevelIndexTextEdit.ParseEditValue += new ConvertEditValueEventHandler(this.GridTextEditor_ParseEditValue);
            // 
            // _groupNameColumn
            // 
            this._groupNameColumn.Caption = "Description";
            this._groupNameColumn.ColumnEdit = this._groupNameTextEdit;
            this._groupNameColumn.FieldName = "Name";
            this._groupNameColumn.MinWidth = 75;
            this._groupNameColumn.Name = "_groupNameColumn";
            this._groupNameColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._groupNameColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._groupNameColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._groupNameColumn.OptionsColumn.AllowMove = false;
            this._groupNameColumn.OptionsColumn.AllowShowHide = false;
            this._groupNameColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._groupNameColumn.Visible = true;
            this._groupNameColumn.VisibleIndex = 2;
            this._groupNameColumn.Width = 131;
            // 
            // _groupNameTextEdit
            // 
            this._groupNameTextEdit.AllowNullInput = DefaultBoolean.True;
            this._groupNameTextEdit.AutoHeight = false;
            this._groupNameTextEdit.Mask.ShowPlaceHolders = false;
            this._groupNameTextEdit.MaxLength = 255;
            this._groupNameTextEdit.Name = "_groupNameTextEdit";
            this._groupNameTextEdit.ParseEditValue += new ConvertEditValueEventHandler(this.GridTextEditor_ParseEditValue);
            // 
            // _groupAccountClassColumn
            // 
            this._groupAccountClassColumn.Caption = "AccClass";
            this._groupAccountClassColumn.ColumnEdit = this._groupAccountClassLookUpEdit;
            this._groupAccountClassColumn.FieldName = "AccountClass";
            this._groupAccountClassColumn.MinWidth = 50;
            this._groupAccountClassColumn.Name = "_groupAccountClassColumn";
            this._groupAccountClassColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._groupAccountClassColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._groupAccountClassColumn.OptionsColumn.AllowMove = false;
            this._groupAccountClassColumn.OptionsColumn.AllowShowHide = false;
            this._groupAccountClassColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._groupAccountClassColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._groupAccountClassColumn.Visible = true;
            this._groupAccountClassColumn.VisibleIndex = 3;
            this._groupAccountClassColumn.Width = 50;
            // 
            // _groupAccountClassLookUpEdit
            // 
            this._groupAccountClassLookUpEdit.AllowNullInput = DefaultBoolean.True;
            this._groupAccountClassLookUpEdit.AutoHeight = false;
            this._groupAccountClassLookUpEdit.AutoSearchColumnIndex = 1;
            this._groupAccountClassLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._groupAccountClassLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._groupAccountClassLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "Id", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Abbreviation", "Abbrev"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Sequence", "Sequence", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending)});
            this._groupAccountClassLookUpEdit.DisplayMember = "Abbreviation";
            this._groupAccountClassLookUpEdit.HotTrackItems = false;
            this._groupAccountClassLookUpEdit.ImmediatePopup = true;
            this._groupAccountClassLookUpEdit.Name = "_groupAccountClassLookUpEdit";
            this._groupAccountClassLookUpEdit.NullText = "";
            this._groupAccountClassLookUpEdit.ShowHeader = false;
            this._groupAccountClassLookUpEdit.SortColumnIndex = 3;
            this._groupAccountClassLookUpEdit.ValueMember = "Id";
            this._groupAccountClassLookUpEdit.EditValueChanged += new System.EventHandler(this.AccountClassLookUpEdit_EditValueChanged);
            // 
            // _groupRatioColumn
            // 
            this._groupRatioColumn.Caption = "RatioClass";
            this._groupRatioColumn.ColumnEdit = this._groupRatioClassLookUpEdit;
            this._groupRatioColumn.FieldName = "RatioClass";
            this._groupRatioColumn.MinWidth = 50;
            this._groupRatioColumn.Name = "_groupRatioColumn";
            this._groupRatioColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._groupRatioColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._groupRatioColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._groupRatioColumn.OptionsColumn.AllowMove = false;
            this._groupRatioColumn.OptionsColumn.AllowShowHide = false;
            this._groupRatioColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._groupRatioColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._groupRatioColumn.Visible = true;
            this._groupRatioColumn.VisibleIndex = 4;
            this._groupRatioColumn.Width = 50;
            // 
            // _groupRatioClassLookUpEdit
            // 
            this._groupRatioClassLookUpEdit.AllowNullInput = DefaultBoolean.True;
            this._groupRatioClassLookUpEdit.AutoHeight = false;
            this._groupRatioClassLookUpEdit.AutoSearchColumnIndex = 1;
            this._groupRatioClassLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._groupRatioClassLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._groupRatioClassLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Abbreviation", "Abbrev", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description")});
            this._groupRatioClassLookUpEdit.DisplayMember = "Abbreviation";
            this._groupRatioClassLookUpEdit.HotTrackItems = false;
            this._groupRatioClassLookUpEdit.ImmediatePopup = true;
            this._groupRatioClassLookUpEdit.Name = "_groupRatioClassLookUpEdit";
            this._groupRatioClassLookUpEdit.NullText = "";
            this._groupRatioClassLookUpEdit.ShowHeader = false;
            this._groupRatioClassLookUpEdit.SortColumnIndex = 1;
            this._groupRatioClassLookUpEdit.ValueMember = "Id";
            this._groupRatioClassLookUpEdit.EditValueChanged += new System.EventHandler(this.RatioClassLookUpEdit_EditValueChanged);
            // 
            // _groupM3OptionColumn
            // 
            this._groupM3OptionColumn.Caption = "M-3 Option";
            this._groupM3OptionColumn.ColumnEdit = this._groupM3OptionLookUpEdit;
            this._groupM3OptionColumn.FieldName = "M3OptionCode";
            this._groupM3OptionColumn.MinWidth = 50;
            this._groupM3OptionColumn.Name = "_groupM3OptionColumn";
            this._groupM3OptionColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._groupM3OptionColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._groupM3OptionColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._groupM3OptionColumn.OptionsColumn.AllowMove = false;
            this._groupM3OptionColumn.OptionsColumn.AllowShowHide = false;
            this._groupM3OptionColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._groupM3OptionColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._groupM3OptionColumn.Visible = true;
            this._groupM3OptionColumn.VisibleIndex = 5;
            this._groupM3OptionColumn.Width = 50;
            // 
            // _groupM3OptionLookUpEdit
            // 
            this._groupM3OptionLookUpEdit.AutoHeight = false;
            this._groupM3OptionLookUpEdit.AutoSearchColumnIndex = 1;
            this._groupM3OptionLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._groupM3OptionLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._groupM3OptionLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Code", "Code", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Desc")});
            this._groupM3OptionLookUpEdit.DisplayMember = "Code";
            this._groupM3OptionLookUpEdit.HotTrackItems = false;
            this._groupM3OptionLookUpEdit.ImmediatePopup = true;
            this._groupM3OptionLookUpEdit.Name = "_groupM3OptionLookUpEdit";
            this._groupM3OptionLookUpEdit.NullText = "";
            this._groupM3OptionLookUpEdit.ShowHeader = false;
            this._groupM3OptionLookUpEdit.SortColumnIndex = 1;
            this._groupM3OptionLookUpEdit.ValueMember = "Code";
            // 
            // _groupSendToTaxColumn
            // 
            this._groupSendToTaxColumn.Caption = "Send to Tax";
            this._groupSendToTaxColumn.ColumnEdit = this._groupSendToTaxLookUpEdit;
            this._groupSendToTaxColumn.FieldName = "SendToTax";
            this._groupSendToTaxColumn.MinWidth = 50;
            this._groupSendToTaxColumn.Name = "_groupSendToTaxColumn";
            this._groupSendToTaxColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._groupSendToTaxColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._groupSendToTaxColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._groupSendToTaxColumn.OptionsColumn.AllowMove = false;
            this._groupSendToTaxColumn.OptionsColumn.AllowShowHide = false;
            this._groupSendToTaxColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._groupSendToTaxColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._groupSendToTaxColumn.Visible = true;
            this._groupSendToTaxColumn.VisibleIndex = 6;
            this._groupSendToTaxColumn.Width = 50;
            // 
            // _groupSendToTaxLookUpEdit
            // 
            this._groupSendToTaxLookUpEdit.AutoHeight = false;
            this._groupSendToTaxLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._groupSendToTaxLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._groupSendToTaxLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TrueFalse", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Desc", "Desc")});
            this._groupSendToTaxLookUpEdit.DisplayMember = "Desc";
            this._groupSendToTaxLookUpEdit.HotTrackItems = false;
            this._groupSendToTaxLookUpEdit.ImmediatePopup = true;
            this._groupSendToTaxLookUpEdit.Name = "_groupSendToTaxLookUpEdit";
            this._groupSendToTaxLookUpEdit.NullText = "";
            this._groupSendToTaxLookUpEdit.ShowHeader = false;
            this._groupSendToTaxLookUpEdit.ValueMember = "TrueFalse";
            // 
            // _groupSequenceColumn
            // 
            this._groupSequenceColumn.Caption = "gridColumn1";
            this._groupSequenceColumn.FieldName = "Sequence";
            this._groupSequenceColumn.Name = "_groupSequenceColumn";
            // 
            // _groupGridGroupBox
            // 
            this._groupGridGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._groupGridGroupBox.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._groupGridGroupBox.Controls.Add(this._downButton);
            this._groupGridGroupBox.Controls.Add(this._upButton);
            this._groupGridGroupBox.Controls.Add(this._promoteSubGroupButton);
            this._groupGridGroupBox.Location = new System.Drawing.Point(674, 0);
            this._groupGridGroupBox.Margin = new System.Windows.Forms.Padding(0);
            this._groupGridGroupBox.Name = "_groupGridGroupBox";
            this._groupGridGroupBox.Size = new System.Drawing.Size(63, 634);
            this._groupGridGroupBox.TabIndex = 1;
            // 
            // _subGroupPanel
            // 
            this._subGroupPanel.Controls.Add(this._subGroupLabel);
            this._subGroupPanel.Controls.Add(this._subGroupGrid);
            this._subGroupPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._subGroupPanel.Location = new System.Drawing.Point(737, 4);
            this._subGroupPanel.Margin = new System.Windows.Forms.Padding(0, 4, 4, 0);
            this._subGroupPanel.Name = "_subGroupPanel";
            this._subGroupPanel.Size = new System.Drawing.Size(667, 630);
            this._subGroupPanel.TabIndex = 0;
            // 
            // _subGroupLabel
            // 
            this._subGroupLabel.AutoSize = true;
            this._subGroupLabel.Location = new System.Drawing.Point(4, 8);
            this._subGroupLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this._subGroupLabel.Name = "_subGroupLabel";
            this._subGroupLabel.Size = new System.Drawing.Size(91, 20);
            this._subGroupLabel.TabIndex = 6;
            this._subGroupLabel.Text = "SubGroups";
            // 
            // _subGroupGrid
            // 
            this._subGroupGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._subGroupGrid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this._subGroupGrid.Location = new System.Drawing.Point(0, 33);
            this._subGroupGrid.MainView = this._subGroupGridView;
            this._subGroupGrid.Margin = new System.Windows.Forms.Padding(4);
            this._subGroupGrid.Name = "_subGroupGrid";
            this._subGroupGrid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._subGroupAccountClassLookUpEdit,
            this._subGroupNameTextEdit,
            this._subGroupSecondLevelIndexTextEdit,
            this._subGroupSendToTaxLookUpEdit,
            this._subGroupM3OptionLookUpEdit,
            this._subGroupRatioClassLookUpEdit});
            this._subGroupGrid.Size = new System.Drawing.Size(652, 592);
            this._subGroupGrid.TabIndex = 5;
            this._subGroupGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._subGroupGridView});
            this._subGroupGrid.Enter += new System.EventHandler(this.SubgroupGrid_FocusEnter);
            // 
            // _subGroupGridView
            // 
            this._subGroupGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._subGroupSecondLevelIndexColumn,
            this._subGroupNameColumn,
            this._subGroupAccountClassColumn,
            this._subGroupRatioColumn,
            this._subGridM3OptionColumn,
            this._subGroupSendToTaxColumn,
            this._subGoupSequenceColumn});
            this._subGroupGridView.GridControl = this._subGroupGrid;
            this._subGroupGridView.Name = "_subGroupGridView";
            this._subGroupGridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this._subGroupGridView.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this._subGroupGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this._subGroupGridView.OptionsCustomization.AllowColumnMoving = false;
            this._subGroupGridView.OptionsCustomization.AllowFilter = false;
            this._subGroupGridView.OptionsCustomization.AllowGroup = false;
            this._subGroupGridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._subGroupGridView.OptionsCustomization.AllowSort = false;
            this._subGroupGridView.OptionsMenu.EnableColumnMenu = false;
            this._subGroupGridView.OptionsMenu.EnableFooterMenu = false;
            this._subGroupGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this._subGroupGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
            this._subGroupGridView.OptionsMenu.ShowAutoFilterRowItem = false;
            this._subGroupGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
            this._subGroupGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
            this._subGroupGridView.OptionsMenu.ShowSplitItem = false;
            this._subGroupGridView.OptionsSelection.MultiSelect = true;
            this._subGroupGridView.OptionsView.ShowDetailButtons = false;
            this._subGroupGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this._subGroupGridView.OptionsView.ShowGroupPanel = false;
            this._subGroupGridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this._subGoupSequenceColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this._subGroupGridView.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.SubGroupGrid_RowClicked);
            this._subGroupGridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.SubGroupGrid_PopupMenuShowing);
            this._subGroupGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.SubGroupGrid_SelectionChanged);
            this._subGroupGridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.SubGroupGrid_ShowingEditor);
            this._subGroupGridView.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.SubGroupGrid_InitNewRow);
            this._subGroupGridView.HiddenEditor += new System.EventHandler(this.SubGroupGrid_HiddenEditor);
            this._subGroupGridView.ShownEditor += new System.EventHandler(this.SubGroupGrid_ShownEditor);
            this._subGroupGridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.SubGroupGrid_CellValueChanged);
            this._subGroupGridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.SubGroupGrid_InvalidRowException);
            this._subGroupGridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.SubGroupGrid_ValidateRow);
            this._subGroupGridView.RowUpdated += new DevExpress.XtraGrid.Views.Base.RowObjectEventHandler(this.SubGroupGrid_RowUpdated);
            this._subGroupGridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.SubGroupGrid_ValidatingEditor);
            this._subGroupGridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.SubGroupGrid_InvalidValueException);
            // 
            // _subGroupSecondLevelIndexColumn
            // 
            this._subGroupSecondLevelIndexColumn.Caption = "Index";
            this._subGroupSecondLevelIndexColumn.ColumnEdit = this._subGroupSecondLevelIndexTextEdit;
            this._subGroupSecondLevelIndexColumn.FieldName = "SecondLevelIndex";
            this._subGroupSecondLevelIndexColumn.MinWidth = 70;
            this._subGroupSecondLevelIndexColumn.Name = "_subGroupSecondLevelIndexColumn";
            this._subGroupSecondLevelIndexColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._subGroupSecondLevelIndexColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._subGroupSecondLevelIndexColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._subGroupSecondLevelIndexColumn.OptionsColumn.AllowMove = false;
            this._subGroupSecondLevelIndexColumn.OptionsColumn.AllowShowHide = false;
            this._subGroupSecondLevelIndexColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._subGroupSecondLevelIndexColumn.Visible = true;
            this._subGroupSecondLevelIndexColumn.VisibleIndex = 0;
            this._subGroupSecondLevelIndexColumn.Width = 70;
            // 
            // _subGroupSecondLevelIndexTextEdit
            // 
            this._subGroupSecondLevelIndexTextEdit.AllowNullInput = DefaultBoolean.True;
            this._subGroupSecondLevelIndexTextEdit.AutoHeight = false;
            this._subGroupSecondLevelIndexTextEdit.Mask.EditMask = ">";
            this._subGroupSecondLevelIndexTextEdit.Mask.ShowPlaceHolders = false;
            this._subGroupSecondLevelIndexTextEdit.MaxLength = 32;
            this._subGroupSecondLevelIndexTextEdit.Name = "_subGroupSecondLevelIndexTextEdit";
            this._subGroupSecondLevelIndexTextEdit.ParseEditValue += new ConvertEditValueEventHandler(this.GridTextEditor_ParseEditValue);
            // 
            // _subGroupNameColumn
            // 
            this._subGroupNameColumn.Caption = "Description";
            this._subGroupNameColumn.ColumnEdit = this._subGroupNameTextEdit;
            this._subGroupNameColumn.FieldName = "Name";
            this._subGroupNameColumn.MinWidth = 75;
            this._subGroupNameColumn.Name = "_subGroupNameColumn";
            this._subGroupNameColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._subGroupNameColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._subGroupNameColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._subGroupNameColumn.OptionsColumn.AllowMove = false;
            this._subGroupNameColumn.OptionsColumn.AllowShowHide = false;
            this._subGroupNameColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._subGroupNameColumn.Visible = true;
            this._subGroupNameColumn.VisibleIndex = 1;
            this._subGroupNameColumn.Width = 131;
            // 
            // _subGroupNameTextEdit
            // 
            this._subGroupNameTextEdit.AllowNullInput = DefaultBoolean.True;
            this._subGroupNameTextEdit.AutoHeight = false;
            this._subGroupNameTextEdit.Mask.ShowPlaceHolders = false;
            this._subGroupNameTextEdit.MaxLength = 255;
            this._subGroupNameTextEdit.Name = "_subGroupNameTextEdit";
            this._subGroupNameTextEdit.ParseEditValue += new ConvertEditValueEventHandler(this.GridTextEditor_ParseEditValue);
            // 
            // _subGroupAccountClassColumn
            // 
            this._subGroupAccountClassColumn.Caption = "AccClass";
            this._subGroupAccountClassColumn.ColumnEdit = this._subGroupAccountClassLookUpEdit;
            this._subGroupAccountClassColumn.FieldName = "AccountClass";
            this._subGroupAccountClassColumn.MinWidth = 50;
            this._subGroupAccountClassColumn.Name = "_subGroupAccountClassColumn";
            this._subGroupAccountClassColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._subGroupAccountClassColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._subGroupAccountClassColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._subGroupAccountClassColumn.OptionsColumn.AllowMove = false;
            this._subGroupAccountClassColumn.OptionsColumn.AllowShowHide = false;
            this._subGroupAccountClassColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._subGroupAccountClassColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._subGroupAccountClassColumn.Visible = true;
            this._subGroupAccountClassColumn.VisibleIndex = 2;
            this._subGroupAccountClassColumn.Width = 50;
            // 
            // _subGroupAccountClassLookUpEdit
            // 
            this._subGroupAccountClassLookUpEdit.AutoHeight = false;
            this._subGroupAccountClassLookUpEdit.AutoSearchColumnIndex = 1;
            this._subGroupAccountClassLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._subGroupAccountClassLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._subGroupAccountClassLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "Id", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Abbreviation", "Abbrev", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.None, DevExpress.Utils.DefaultBoolean.True),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description"),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Sequence", "Sequence", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending)});
            this._subGroupAccountClassLookUpEdit.DisplayMember = "Abbreviation";
            this._subGroupAccountClassLookUpEdit.ImmediatePopup = true;
            this._subGroupAccountClassLookUpEdit.Name = "_subGroupAccountClassLookUpEdit";
            this._subGroupAccountClassLookUpEdit.NullText = "";
            this._subGroupAccountClassLookUpEdit.ShowHeader = false;
            this._subGroupAccountClassLookUpEdit.SortColumnIndex = 3;
            this._subGroupAccountClassLookUpEdit.UseCtrlScroll = false;
            this._subGroupAccountClassLookUpEdit.ValidateOnEnterKey = true;
            this._subGroupAccountClassLookUpEdit.ValueMember = "Id";
            this._subGroupAccountClassLookUpEdit.EditValueChanged += new System.EventHandler(this.AccountClassLookUpEdit_EditValueChanged);
            // 
            // _subGroupRatioColumn
            // 
            this._subGroupRatioColumn.Caption = "RatioClass";
            this._subGroupRatioColumn.ColumnEdit = this._subGroupRatioClassLookUpEdit;
            this._subGroupRatioColumn.FieldName = "RatioClass";
            this._subGroupRatioColumn.MinWidth = 50;
            this._subGroupRatioColumn.Name = "_subGroupRatioColumn";
            this._subGroupRatioColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._subGroupRatioColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._subGroupRatioColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._subGroupRatioColumn.OptionsColumn.AllowMove = false;
            this._subGroupRatioColumn.OptionsColumn.AllowShowHide = false;
            this._subGroupRatioColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._subGroupRatioColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._subGroupRatioColumn.Visible = true;
            this._subGroupRatioColumn.VisibleIndex = 3;
            this._subGroupRatioColumn.Width = 50;
            // 
            // _subGroupRatioClassLookUpEdit
            // 
            this._subGroupRatioClassLookUpEdit.AutoHeight = false;
            this._subGroupRatioClassLookUpEdit.AutoSearchColumnIndex = 1;
            this._subGroupRatioClassLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._subGroupRatioClassLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._subGroupRatioClassLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Abbreviation", "Abbrev", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Default, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", "Description")});
            this._subGroupRatioClassLookUpEdit.DisplayMember = "Abbreviation";
            this._subGroupRatioClassLookUpEdit.HotTrackItems = false;
            this._subGroupRatioClassLookUpEdit.ImmediatePopup = true;
            this._subGroupRatioClassLookUpEdit.Name = "_subGroupRatioClassLookUpEdit";
            this._subGroupRatioClassLookUpEdit.NullText = "";
            this._subGroupRatioClassLookUpEdit.ShowHeader = false;
            this._subGroupRatioClassLookUpEdit.SortColumnIndex = 1;
            this._subGroupRatioClassLookUpEdit.ValidateOnEnterKey = true;
            this._subGroupRatioClassLookUpEdit.ValueMember = "Id";
            this._subGroupRatioClassLookUpEdit.EditValueChanged += new System.EventHandler(this.RatioClassLookUpEdit_EditValueChanged);
            // 
            // _subGridM3OptionColumn
            // 
            this._subGridM3OptionColumn.Caption = "M-3 Option";
            this._subGridM3OptionColumn.ColumnEdit = this._subGroupM3OptionLookUpEdit;
            this._subGridM3OptionColumn.FieldName = "M3OptionCode";
            this._subGridM3OptionColumn.MinWidth = 50;
            this._subGridM3OptionColumn.Name = "_subGridM3OptionColumn";
            this._subGridM3OptionColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._subGridM3OptionColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._subGridM3OptionColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._subGridM3OptionColumn.OptionsColumn.AllowMove = false;
            this._subGridM3OptionColumn.OptionsColumn.AllowShowHide = false;
            this._subGridM3OptionColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._subGridM3OptionColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._subGridM3OptionColumn.Visible = true;
            this._subGridM3OptionColumn.VisibleIndex = 4;
            this._subGridM3OptionColumn.Width = 50;
            // 
            // _subGroupM3OptionLookUpEdit
            // 
            this._subGroupM3OptionLookUpEdit.AutoHeight = false;
            this._subGroupM3OptionLookUpEdit.AutoSearchColumnIndex = 1;
            this._subGroupM3OptionLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._subGroupM3OptionLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._subGroupM3OptionLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Id", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Code", "Code", 20, DevExpress.Utils.FormatType.None, "", true, DevExpress.Utils.HorzAlignment.Near, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Description", 150, "Desc")});
            this._subGroupM3OptionLookUpEdit.DisplayMember = "Code";
            this._subGroupM3OptionLookUpEdit.HotTrackItems = false;
            this._subGroupM3OptionLookUpEdit.ImmediatePopup = true;
            this._subGroupM3OptionLookUpEdit.Name = "_subGroupM3OptionLookUpEdit";
            this._subGroupM3OptionLookUpEdit.NullText = "";
            this._subGroupM3OptionLookUpEdit.ShowHeader = false;
            this._subGroupM3OptionLookUpEdit.SortColumnIndex = 1;
            this._subGroupM3OptionLookUpEdit.ValueMember = "Code";
            // 
            // _subGroupSendToTaxColumn
            // 
            this._subGroupSendToTaxColumn.Caption = "Send to Tax";
            this._subGroupSendToTaxColumn.ColumnEdit = this._subGroupSendToTaxLookUpEdit;
            this._subGroupSendToTaxColumn.FieldName = "SendToTax";
            this._subGroupSendToTaxColumn.MinWidth = 55;
            this._subGroupSendToTaxColumn.Name = "_subGroupSendToTaxColumn";
            this._subGroupSendToTaxColumn.OptionsColumn.AllowGroup = DefaultBoolean.False;
            this._subGroupSendToTaxColumn.OptionsColumn.AllowIncrementalSearch = false;
            this._subGroupSendToTaxColumn.OptionsColumn.AllowMerge = DefaultBoolean.False;
            this._subGroupSendToTaxColumn.OptionsColumn.AllowMove = false;
            this._subGroupSendToTaxColumn.OptionsColumn.AllowShowHide = false;
            this._subGroupSendToTaxColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this._subGroupSendToTaxColumn.ShowButtonMode = ShowButtonModeEnum.ShowAlways;
            this._subGroupSendToTaxColumn.Visible = true;
            this._subGroupSendToTaxColumn.VisibleIndex = 5;
            this._subGroupSendToTaxColumn.Width = 55;
            // 
            // _subGroupSendToTaxLookUpEdit
            // 
            this._subGroupSendToTaxLookUpEdit.AutoHeight = false;
            this._subGroupSendToTaxLookUpEdit.BestFitMode = DevExpress.XtraEditors.Controls.BestFitMode.BestFitResizePopup;
            this._subGroupSendToTaxLookUpEdit.Buttons.AddRange(new EditorButton[] {
            new EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._subGroupSendToTaxLookUpEdit.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("TrueFalse", "", 20, DevExpress.Utils.FormatType.None, "", false, DevExpress.Utils.HorzAlignment.Default),
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("Desc", "Desc")});
            this._subGroupSendToTaxLookUpEdit.DisplayMember = "Desc";
            this._subGroupSendToTaxLookUpEdit.HotTrackItems = false;
            this._subGroupSendToTaxLookUpEdit.ImmediatePopup = true;
            this._subGroupSendToTaxLookUpEdit.Name = "_subGroupSendToTaxLookUpEdit";
            this._subGroupSendToTaxLookUpEdit.NullText = "";
            this._subGroupSendToTaxLookUpEdit.ShowHeader = false;
            this._subGroupSendToTaxLookUpEdit.ValueMember = "TrueFalse";
            // 
            // _subGoupSequenceColumn
            // 
            this._subGoupSequenceColumn.Caption = "gridColumn1";
            this._subGoupSequenceColumn.FieldName = "Sequence";
            this._subGoupSequenceColumn.Name = "_subGoupSequenceColumn";
            // 
            // _buttonsTableLayoutPanel
            // 
            this._buttonsTableLayoutPanel.ColumnCount = 3;
            this._buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this._buttonsTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._buttonsTableLayoutPanel.Controls.Add(this._buttonsLeftPanel, 0, 0);
            this._buttonsTableLayoutPanel.Controls.Add(this._buttonsMiddlePanel, 1, 0);
            this._buttonsTableLayoutPanel.Controls.Add(this._buttonsRightPanel, 2, 0);
            this._buttonsTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._buttonsTableLayoutPanel.Location = new System.Drawing.Point(0, 634);
            this._buttonsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(4);
            this._buttonsTableLayoutPanel.Name = "_buttonsTableLayoutPanel";
            this._buttonsTableLayoutPanel.RowCount = 1;
            this._buttonsTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this._buttonsTableLayoutPanel.Size = new System.Drawing.Size(1412, 48);
            this._buttonsTableLayoutPanel.TabIndex = 15;
            // 
            // _buttonsLeftPanel
            // 
            this._buttonsLeftPanel.Controls.Add(this._classificationsButton);
            this._buttonsLeftPanel.Controls.Add(this._picture);
            this._buttonsLeftPanel.Location = new System.Drawing.Point(4, 4);
            this._buttonsLeftPanel.Margin = new System.Windows.Forms.Padding(4);
            this._buttonsLeftPanel.Name = "_buttonsLeftPanel";
            this._buttonsLeftPanel.Size = new System.Drawing.Size(300, 39);
            this._buttonsLeftPanel.TabIndex = 0;
            // 
            // _buttonsMiddlePanel
            // 
            this._buttonsMiddlePanel.Controls.Add(this._newButton);
            this._buttonsMiddlePanel.Controls.Add(this._renameButton);
            this._buttonsMiddlePanel.Controls.Add(this._deleteButton);
            this._buttonsMiddlePanel.Location = new System.Drawing.Point(560, 4);
            this._buttonsMiddlePanel.Margin = new System.Windows.Forms.Padding(4);
            this._buttonsMiddlePanel.Name = "_buttonsMiddlePanel";
            this._buttonsMiddlePanel.Size = new System.Drawing.Size(291, 38);
            this._buttonsMiddlePanel.TabIndex = 1;
            // 
            // _buttonsRightPanel
            // 
            this._buttonsRightPanel.Controls.Add(this._closeButton);
            this._buttonsRightPanel.Controls.Add(this._helpButton);
            this._buttonsRightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._buttonsRightPanel.Location = new System.Drawing.Point(860, 4);
            this._buttonsRightPanel.Margin = new System.Windows.Forms.Padding(4);
            this._buttonsRightPanel.Name = "_buttonsRightPanel";
            this._buttonsRightPanel.Size = new System.Drawing.Size(548, 40);
            this._buttonsRightPanel.TabIndex = 2;
            // 
            // GroupClassificationsView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(1412, 682);
            this.Controls.Add(this._gridsTableLayoutPanel);
            this.Controls.Add(this._buttonsTableLayoutPanel);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Location = new System.Drawing.Point(116, 23);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1434, 712);
            this.Name = "GroupClassificationsView";
            this.ShowIcon = false;
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Group and Subgroup Classifications";
            this.Closed += new System.EventHandler(this.Form_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.Load += new System.EventHandler(this.Form_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.GroupClassificationsView_HelpRequested);
            this._mainMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._picture)).EndInit();
            this._gridsTableLayoutPanel.ResumeLayout(false);
            this._groupPanel.ResumeLayout(false);
            this._groupPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._groupGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupFirstLevelIndexTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupNameTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupAccountClassLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupRatioClassLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupM3OptionLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupSendToTaxLookUpEdit)).EndInit();
            this._groupGridGroupBox.ResumeLayout(false);
            this._subGroupPanel.ResumeLayout(false);
            this._subGroupPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupSecondLevelIndexTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupNameTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupAccountClassLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupRatioClassLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupM3OptionLookUpEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._subGroupSendToTaxLookUpEdit)).EndInit();
            this._buttonsTableLayoutPanel.ResumeLayout(false);
            this._buttonsLeftPanel.ResumeLayout(false);
            this._buttonsMiddlePanel.ResumeLayout(false);
            this._buttonsRightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
