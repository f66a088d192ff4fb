namespace Galdalin.Engagement.UI.AdminView
{
    partial class AdminViewView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.LinkLabel _helpLinkLable;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Button _helpButton;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private DevExpress.XtraGrid.GridControl ReportViewGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView ReportViewGridView;
        private DevExpress.XtraGrid.Columns.GridColumn ReportType;
        private System.Windows.Forms.Button _saveButton;
        private DevExpress.XtraEditors.DropDownButton _exportToDropdownButton;
        private DevExpress.XtraTreeList.TreeList _reportSelectTreeList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private System.Windows.Forms.Label _selectedViewLabel;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel __viewDisplayButtonsPanel;
        private System.Windows.Forms.Label _rowCount;
        private System.Windows.Forms.Button _runButton;
        private System.Windows.Forms.Button _deleteButton;
        private System.Windows.Forms.ProgressBar _progressBar;
        private DevExpress.XtraEditors.DropDownButton _actionDropdownButton;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminViewView));
            this.panel3 = new System.Windows.Forms.Panel();
            this._reportSelectTreeList = new DevExpress.XtraTreeList.TreeList();
            this._deleteButton = new System.Windows.Forms.Button();
            this._runButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.ReportViewGridControl = new DevExpress.XtraGrid.GridControl();
            this.ReportViewGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._helpLinkLable = new System.Windows.Forms.LinkLabel();
            this._closeButton = new System.Windows.Forms.Button();
            this._helpButton = new System.Windows.Forms.Button();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.ReportType = new DevExpress.XtraGrid.Columns.GridColumn();
            this._saveButton = new System.Windows.Forms.Button();
            this._exportToDropdownButton = new DevExpress.XtraEditors.DropDownButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel2 = new System.Windows.Forms.Panel();
            this.__viewDisplayButtonsPanel = new System.Windows.Forms.Panel();
            this._actionDropdownButton = new DevExpress.XtraEditors.DropDownButton();
            this._selectedViewLabel = new System.Windows.Forms.Label();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._rowCount = new System.Windows.Forms.Label();
            this._progressBar = new System.Windows.Forms.ProgressBar();
            var _selectAnAdminViewPanel = new System.Windows.Forms.Panel();
            var viewColumn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            var _selectAnAdminViewLabelPanel = new System.Windows.Forms.Panel();
            var _viewDisplayPanel = new System.Windows.Forms.Panel();
            _selectAnAdminViewPanel.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._reportSelectTreeList)).BeginInit();
            _selectAnAdminViewLabelPanel.SuspendLayout();
            _viewDisplayPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ReportViewGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportViewGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.__viewDisplayButtonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _selectAnAdminViewPanel
            // 
            _selectAnAdminViewPanel.BackColor = System.Drawing.SystemColors.Control;
            _selectAnAdminViewPanel.Controls.Add(this.panel3);
            _selectAnAdminViewPanel.Controls.Add(_selectAnAdminViewLabelPanel);
            _selectAnAdminViewPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _selectAnAdminViewPanel.Location = new System.Drawing.Point(0, 0);
            _selectAnAdminViewPanel.Name = "_selectAnAdminViewPanel";
            _selectAnAdminViewPanel.Size = new System.Drawing.Size(224, 481);
            _selectAnAdminViewPanel.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this._reportSelectTreeList);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 28);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(224, 453);
            this.panel3.TabIndex = 0;
            // 
            // _reportSelectTreeList
            // 
            this._reportSelectTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            viewColumn});
            this._reportSelectTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this._reportSelectTreeList.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Flat;
            this._reportSelectTreeList.Location = new System.Drawing.Point(0, 0);
            this._reportSelectTreeList.Name = "_reportSelectTreeList";
            this._reportSelectTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._reportSelectTreeList.Size = new System.Drawing.Size(224, 453);
            this._reportSelectTreeList.TabIndex = 0;
            this._reportSelectTreeList.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.ReportSelectTreeList_FocusedNodeChanged);
            this._reportSelectTreeList.DoubleClick += new System.EventHandler(this.ReportTreeList_DoubleClick);
            // 
            // viewColumn
            // 
            viewColumn.Caption = "Admin Views";
            viewColumn.FieldName = "View";
            viewColumn.Name = "viewColumn";
            viewColumn.OptionsColumn.AllowEdit = false;
            viewColumn.OptionsColumn.AllowSort = false;
            viewColumn.Visible = true;
            viewColumn.VisibleIndex = 0;
            // 
            // _selectAnAdminViewLabelPanel
            // 
            _selectAnAdminViewLabelPanel.Controls.Add(this._deleteButton);
            _selectAnAdminViewLabelPanel.Controls.Add(this._runButton);
            _selectAnAdminViewLabelPanel.Controls.Add(this.label1);
            _selectAnAdminViewLabelPanel.Dock = System.Windows.Forms.DockStyle.Top;
            _selectAnAdminViewLabelPanel.Location = new System.Drawing.Point(0, 0);
            _selectAnAdminViewLabelPanel.Name = "_selectAnAdminViewLabelPanel";
            _selectAnAdminViewLabelPanel.Size = new System.Drawing.Size(224, 28);
            _selectAnAdminViewLabelPanel.TabIndex = 1;
            // 
            // _deleteButton
            // 
            this._deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteButton.Enabled = false;
            this._deleteButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._deleteButton.FlatAppearance.BorderSize = 0;
            this._deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._deleteButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.delete_red_16;
            this._deleteButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._deleteButton.Location = new System.Drawing.Point(158, 5);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(63, 23);
            this._deleteButton.TabIndex = 2;
            this._deleteButton.Text = "&Delete";
            this._deleteButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _runButton
            // 
            this._runButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._runButton.Enabled = false;
            this._runButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._runButton.FlatAppearance.BorderSize = 0;
            this._runButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._runButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.Run_Green_16;
            this._runButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._runButton.Location = new System.Drawing.Point(100, 5);
            this._runButton.Name = "_runButton";
            this._runButton.Size = new System.Drawing.Size(52, 23);
            this._runButton.TabIndex = 1;
            this._runButton.Text = "&Run";
            this._runButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._runButton.UseVisualStyleBackColor = true;
            this._runButton.Click += new System.EventHandler(this.RunButton_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Select view:";
            // 
            // _viewDisplayPanel
            // 
            _viewDisplayPanel.Controls.Add(this.ReportViewGridControl);
            _viewDisplayPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _viewDisplayPanel.Location = new System.Drawing.Point(0, 28);
            _viewDisplayPanel.Name = "_viewDisplayPanel";
            _viewDisplayPanel.Size = new System.Drawing.Size(531, 453);
            _viewDisplayPanel.TabIndex = 0;
            // 
            // ReportViewGridControl
            // 
            this.ReportViewGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReportViewGridControl.Location = new System.Drawing.Point(0, 0);
            this.ReportViewGridControl.MainView = this.ReportViewGridView;
            this.ReportViewGridControl.Name = "ReportViewGridControl";
            this.ReportViewGridControl.Size = new System.Drawing.Size(531, 453);
            this.ReportViewGridControl.TabIndex = 0;
            this.ReportViewGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.ReportViewGridView});
            // 
            // ReportViewGridView
            // 
            this.ReportViewGridView.GridControl = this.ReportViewGridControl;
            this.ReportViewGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.ReportViewGridView.Name = "ReportViewGridView";
            this.ReportViewGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this.ReportViewGridView.OptionsBehavior.Editable = false;
            this.ReportViewGridView.OptionsBehavior.ReadOnly = true;
            this.ReportViewGridView.OptionsCustomization.AllowRowSizing = true;
            this.ReportViewGridView.OptionsDetail.SmartDetailExpandButtonMode = DevExpress.XtraGrid.Views.Grid.DetailExpandButtonMode.CheckAllDetails;
            this.ReportViewGridView.OptionsFilter.AllowFilterEditor = false;
            this.ReportViewGridView.OptionsFind.FindDelay = 5000;
            this.ReportViewGridView.OptionsNavigation.AutoFocusNewRow = true;
            this.ReportViewGridView.OptionsView.ColumnAutoWidth = false;
            this.ReportViewGridView.OptionsView.ShowAutoFilterRow = true;
            this.ReportViewGridView.ShownEditor += new System.EventHandler(this.ReportViewGridView_ShownEditor);
            this.ReportViewGridView.ColumnFilterChanged += new System.EventHandler(this.GridView_ColumnFilterChanged);
            this.ReportViewGridView.RowCountChanged += new System.EventHandler(this.ReportViewGridView_RowCountChanged);
            // 
            // _helpLinkLable
            // 
            this._helpLinkLable.AutoSize = true;
            this._helpLinkLable.Location = new System.Drawing.Point(10, 14);
            this._helpLinkLable.Name = "_helpLinkLable";
            this._helpLinkLable.Size = new System.Drawing.Size(160, 13);
            this._helpLinkLable.TabIndex = 2;
            this._helpLinkLable.TabStop = true;
            this._helpLinkLable.Text = "How do I create a custom view?";
            this._helpLinkLable.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.HelpLinkLable_LinkClicked);
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._closeButton.Location = new System.Drawing.Point(697, 526);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 1;
            this._closeButton.Text = "Close";
            this._closeButton.UseVisualStyleBackColor = true;
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._helpButton.FlatAppearance.BorderSize = 0;
            this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._helpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._helpButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.help_button_16;
            this._helpButton.Location = new System.Drawing.Point(748, 8);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new System.Drawing.Size(24, 23);
            this._helpButton.TabIndex = 3;
            this._helpButton.Text = "&H";
            this._helpButton.UseVisualStyleBackColor = true;
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // ReportType
            // 
            this.ReportType.Caption = "Report Type";
            this.ReportType.FieldName = "Text";
            this.ReportType.Name = "ReportType";
            this.ReportType.Visible = true;
            this.ReportType.VisibleIndex = 0;
            // 
            // _saveButton
            // 
            this._saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._saveButton.Enabled = false;
            this._saveButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._saveButton.FlatAppearance.BorderSize = 0;
            this._saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._saveButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.Save_16;
            this._saveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._saveButton.Location = new System.Drawing.Point(335, 5);
            this._saveButton.Name = "_saveButton";
            this._saveButton.Size = new System.Drawing.Size(88, 23);
            this._saveButton.TabIndex = 1;
            this._saveButton.Text = "&Save View";
            this._saveButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.toolTip1.SetToolTip(this._saveButton, "Overwrite the grid settings for the selected view");
            this._saveButton.UseVisualStyleBackColor = true;
            this._saveButton.Click += new System.EventHandler(this.SaveButton_Click);
            // 
            // _exportToDropdownButton
            // 
            this._exportToDropdownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._exportToDropdownButton.Appearance.Font = new System.Drawing.Font("MS Reference Sans Serif", 8.25F);
            this._exportToDropdownButton.Appearance.Options.UseFont = true;
            this._exportToDropdownButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this._exportToDropdownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this._exportToDropdownButton.Enabled = false;
            this._exportToDropdownButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.export_16;
            this._exportToDropdownButton.Location = new System.Drawing.Point(429, 5);
            this._exportToDropdownButton.Name = "_exportToDropdownButton";
            this._exportToDropdownButton.Size = new System.Drawing.Size(99, 23);
            this._exportToDropdownButton.TabIndex = 2;
            this._exportToDropdownButton.Text = "&Export To";
            this.toolTip1.SetToolTip(this._exportToDropdownButton, "Print or export data");
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(12, 37);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(_selectAnAdminViewPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(760, 483);
            this.splitContainer1.SplitterDistance = 226;
            this.splitContainer1.SplitterWidth = 1;
            this.splitContainer1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(_viewDisplayPanel);
            this.panel2.Controls.Add(this.__viewDisplayButtonsPanel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(531, 481);
            this.panel2.TabIndex = 0;
            // 
            // __viewDisplayButtonsPanel
            // 
            this.__viewDisplayButtonsPanel.Controls.Add(this._actionDropdownButton);
            this.__viewDisplayButtonsPanel.Controls.Add(this._selectedViewLabel);
            this.__viewDisplayButtonsPanel.Controls.Add(this._exportToDropdownButton);
            this.__viewDisplayButtonsPanel.Controls.Add(this._saveButton);
            this.__viewDisplayButtonsPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.__viewDisplayButtonsPanel.Location = new System.Drawing.Point(0, 0);
            this.__viewDisplayButtonsPanel.Name = "__viewDisplayButtonsPanel";
            this.__viewDisplayButtonsPanel.Size = new System.Drawing.Size(531, 28);
            this.__viewDisplayButtonsPanel.TabIndex = 1;
            // 
            // _actionDropdownButton
            // 
            this._actionDropdownButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._actionDropdownButton.Appearance.Font = new System.Drawing.Font("MS Reference Sans Serif", 8.25F);
            this._actionDropdownButton.Appearance.Options.UseFont = true;
            this._actionDropdownButton.ButtonStyle = DevExpress.XtraEditors.Controls.BorderStyles.UltraFlat;
            this._actionDropdownButton.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.Hide;
            this._actionDropdownButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.edit_24;
            this._actionDropdownButton.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this._actionDropdownButton.Location = new System.Drawing.Point(216, 5);
            this._actionDropdownButton.Name = "_actionDropdownButton";
            this._actionDropdownButton.Size = new System.Drawing.Size(108, 23);
            this._actionDropdownButton.TabIndex = 3;
            this._actionDropdownButton.Text = "&Bulk Edit";
            this._actionDropdownButton.Visible = false;
            // 
            // _selectedViewLabel
            // 
            this._selectedViewLabel.AutoSize = true;
            this._selectedViewLabel.Location = new System.Drawing.Point(3, 10);
            this._selectedViewLabel.Name = "_selectedViewLabel";
            this._selectedViewLabel.Size = new System.Drawing.Size(28, 13);
            this._selectedViewLabel.TabIndex = 0;
            this._selectedViewLabel.Text = "       ";
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "View Type";
            this.treeListColumn2.FieldName = "Text";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.OptionsColumn.AllowEdit = false;
            this.treeListColumn2.OptionsColumn.ReadOnly = true;
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 0;
            this.treeListColumn2.Width = 147;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.FieldName = "Category";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.OptionsColumn.ReadOnly = true;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 59;
            // 
            // _rowCount
            // 
            this._rowCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._rowCount.AutoSize = true;
            this._rowCount.Location = new System.Drawing.Point(572, 531);
            this._rowCount.Name = "_rowCount";
            this._rowCount.Size = new System.Drawing.Size(28, 13);
            this._rowCount.TabIndex = 0;
            this._rowCount.Text = "       ";
            // 
            // _progressBar
            // 
            this._progressBar.Location = new System.Drawing.Point(240, 526);
            this._progressBar.MarqueeAnimationSpeed = 10;
            this._progressBar.Name = "_progressBar";
            this._progressBar.Size = new System.Drawing.Size(200, 20);
            this._progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this._progressBar.TabIndex = 4;
            this._progressBar.Visible = false;
            // 
            // AdminViewView
            // 
            this.AcceptButton = this._closeButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._closeButton;
            this.ClientSize = new System.Drawing.Size(784, 561);
            this.Controls.Add(this._progressBar);
            this.Controls.Add(this._rowCount);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this._helpButton);
            this.Controls.Add(this._closeButton);
            this.Controls.Add(this._helpLinkLable);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 350);
            this.Name = "AdminViewView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Admin Views Utility";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.AdminView_Load);
            _selectAnAdminViewPanel.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._reportSelectTreeList)).EndInit();
            _selectAnAdminViewLabelPanel.ResumeLayout(false);
            _selectAnAdminViewLabelPanel.PerformLayout();
            _viewDisplayPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ReportViewGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReportViewGridView)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.__viewDisplayButtonsPanel.ResumeLayout(false);
            this.__viewDisplayButtonsPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
