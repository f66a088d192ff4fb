namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
    partial class ConflictDetailView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConflictDetailView));
            this._conflictGridControl = new DevExpress.XtraGrid.GridControl();
            this._conflictDetailGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            DevExpress.XtraGrid.Columns.GridColumn fieldColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.localFileRoomValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.remoteLocationValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this._localWinsRadioButton = new System.Windows.Forms.RadioButton();
            this._undecidedRadioButton = new System.Windows.Forms.RadioButton();
            this._remoteWinsRadioButton = new System.Windows.Forms.RadioButton();
            this._localFileroomNameLabel = new System.Windows.Forms.Label();
            this._remoteFileroomNameLabel = new System.Windows.Forms.Label();
            System.Windows.Forms.Button _okButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Button _cancelButton = new System.Windows.Forms.Button();
            System.Windows.Forms.Label _versionToUseLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this._conflictGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._conflictDetailGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _conflictGridControl
            // 
            resources.ApplyResources(this._conflictGridControl, "_conflictGridControl");
            this._conflictGridControl.MainView = this._conflictDetailGridView;
            this._conflictGridControl.Name = "_conflictGridControl";
            this._conflictGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit});
            this._conflictGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._conflictDetailGridView});
            // 
            // _conflictDetailGridView
            // 
            this._conflictDetailGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            fieldColumn,
            this.localFileRoomValue,
            this.remoteLocationValue});
            this._conflictDetailGridView.GridControl = this._conflictGridControl;
            this._conflictDetailGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this._conflictDetailGridView.Name = "_conflictDetailGridView";
            this._conflictDetailGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this._conflictDetailGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this._conflictDetailGridView.OptionsBehavior.AutoExpandAllGroups = true;
            this._conflictDetailGridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
            this._conflictDetailGridView.OptionsBehavior.Editable = false;
            this._conflictDetailGridView.OptionsCustomization.AllowFilter = false;
            this._conflictDetailGridView.OptionsCustomization.AllowGroup = false;
            this._conflictDetailGridView.OptionsFind.FindDelay = 5000;
            this._conflictDetailGridView.OptionsView.ShowGroupPanel = false;
            // 
            // fieldColumn
            // 
            fieldColumn.FieldName = "Field";
            fieldColumn.MaxWidth = 120;
            fieldColumn.Name = "fieldColumn";
            resources.ApplyResources(fieldColumn, "fieldColumn");
            // 
            // localFileRoomValue
            // 
            this.localFileRoomValue.FieldName = "LocalFileRoomValue";
            this.localFileRoomValue.Name = "localFileRoomValue";
            resources.ApplyResources(this.localFileRoomValue, "localFileRoomValue");
            // 
            // remoteLocationValue
            // 
            this.remoteLocationValue.FieldName = "RemoteLocationValue";
            this.remoteLocationValue.Name = "remoteLocationValue";
            resources.ApplyResources(this.remoteLocationValue, "remoteLocationValue");
            // 
            // repositoryItemCheckEdit
            // 
            resources.ApplyResources(this.repositoryItemCheckEdit, "repositoryItemCheckEdit");
            this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._localWinsRadioButton, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._undecidedRadioButton, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this._remoteWinsRadioButton, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this._localFileroomNameLabel, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this._remoteFileroomNameLabel, 2, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _localWinsRadioButton
            // 
            resources.ApplyResources(this._localWinsRadioButton, "_localWinsRadioButton");
            this._localWinsRadioButton.Name = "_localWinsRadioButton";
            this._localWinsRadioButton.TabStop = true;
            this._localWinsRadioButton.UseVisualStyleBackColor = true;
            this._localWinsRadioButton.CheckedChanged += new System.EventHandler(this._localWinsRadioButton_CheckedChanged);
            // 
            // _undecidedRadioButton
            // 
            resources.ApplyResources(this._undecidedRadioButton, "_undecidedRadioButton");
            this._undecidedRadioButton.Name = "_undecidedRadioButton";
            this._undecidedRadioButton.TabStop = true;
            this._undecidedRadioButton.UseVisualStyleBackColor = true;
            this._undecidedRadioButton.CheckedChanged += new System.EventHandler(this._undecidedRadioButton_CheckedChanged);
            // 
            // _remoteWinsRadioButton
            // 
            resources.ApplyResources(this._remoteWinsRadioButton, "_remoteWinsRadioButton");
            this._remoteWinsRadioButton.Name = "_remoteWinsRadioButton";
            this._remoteWinsRadioButton.TabStop = true;
            this._remoteWinsRadioButton.UseVisualStyleBackColor = true;
            this._remoteWinsRadioButton.CheckedChanged += new System.EventHandler(this._remoteWinsRadioButton_CheckedChanged);
            // 
            // _localFileroomNameLabel
            // 
            resources.ApplyResources(this._localFileroomNameLabel, "_localFileroomNameLabel");
            this._localFileroomNameLabel.Name = "_localFileroomNameLabel";
            // 
            // _remoteFileroomNameLabel
            // 
            resources.ApplyResources(this._remoteFileroomNameLabel, "_remoteFileroomNameLabel");
            this._remoteFileroomNameLabel.Name = "_remoteFileroomNameLabel";
            // 
            // _okButton
            // 
            _okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(_okButton, "_okButton");
            _okButton.Name = "_okButton";
            _okButton.UseVisualStyleBackColor = true;
            // 
            // _cancelButton
            // 
            _cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(_cancelButton, "_cancelButton");
            _cancelButton.Name = "_cancelButton";
            _cancelButton.UseVisualStyleBackColor = true;
            // 
            // _versionToUseLabel
            // 
            resources.ApplyResources(_versionToUseLabel, "_versionToUseLabel");
            _versionToUseLabel.Name = "_versionToUseLabel";
            // 
            // ConflictDetailView
            // 
            this.AcceptButton = _okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = _cancelButton;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(_versionToUseLabel);
            this.Controls.Add(_cancelButton);
            this.Controls.Add(_okButton);
            this.Controls.Add(this._conflictGridControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConflictDetailView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this._conflictGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._conflictDetailGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraGrid.GridControl _conflictGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _conflictDetailGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton _localWinsRadioButton;
        private System.Windows.Forms.RadioButton _undecidedRadioButton;
        private System.Windows.Forms.RadioButton _remoteWinsRadioButton;
        private System.Windows.Forms.Label _localFileroomNameLabel;
        private System.Windows.Forms.Label _remoteFileroomNameLabel;
        private DevExpress.XtraGrid.Columns.GridColumn localFileRoomValue;
        private DevExpress.XtraGrid.Columns.GridColumn remoteLocationValue;

    }
}
