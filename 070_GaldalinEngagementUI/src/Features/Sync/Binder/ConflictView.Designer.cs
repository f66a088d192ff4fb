using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.Engagement.UI.Features.Sync.Binder;

namespace Galdalin.Engagement.UI.Features.Sync.Binder
{
	partial class ConflictView
    {
        private DevExpress.XtraGrid.Columns.GridColumn localWinsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn remoteWinsColumn;
        private DevExpress.XtraGrid.Columns.GridColumn undecidedColumn;
        private DevExpress.XtraGrid.GridControl _conflictGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _conflictGridView;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit;
        private RepositoryItemPictureEdit repositoryItemPictureEdit;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.RadioButton _localWinsRadioButton;
		private System.Windows.Forms.RadioButton _remoteWinsRadioButton;
		private System.Windows.Forms.RadioButton _undecidedRadioButton;
		private DevExpress.Utils.ImageCollection imageCollection;

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Galdalin.Engagement.UI.Features.Sync.Binder.ConflictView));
			this._conflictGridControl = new DevExpress.XtraGrid.GridControl();
			this.repositoryItemPictureEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this._conflictGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			DevExpress.XtraGrid.Columns.GridColumn iconColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			DevExpress.XtraGrid.Columns.GridColumn indexColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			DevExpress.XtraGrid.Columns.GridColumn nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			DevExpress.XtraGrid.Columns.GridColumn typeColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.localWinsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.remoteWinsColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.undecidedColumn = new DevExpress.XtraGrid.Columns.GridColumn();
			this._localWinsRadioButton = new System.Windows.Forms.RadioButton();
			this._remoteWinsRadioButton = new System.Windows.Forms.RadioButton();
			this._undecidedRadioButton = new System.Windows.Forms.RadioButton();
			this.imageCollection = new DevExpress.Utils.ImageCollection(this.components);
			System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Button cancelButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Button viewDetailsButton = new System.Windows.Forms.Button();
			System.Windows.Forms.Label selectAllWorkpapersLabel = new System.Windows.Forms.Label();
			System.Windows.Forms.Button helpButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._conflictGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._conflictGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).BeginInit();
			this.SuspendLayout();
			// okButton
			resources.ApplyResources(okButton, "okButton");
			okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			okButton.Name = "okButton";
			okButton.UseVisualStyleBackColor = true;
			okButton.Click += new System.EventHandler(this.OkButton_Click);
			// cancelButton
			resources.ApplyResources(cancelButton, "cancelButton");
			cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			cancelButton.Name = "cancelButton";
			cancelButton.UseVisualStyleBackColor = true;
			// indexColumn
			resources.ApplyResources(indexColumn, "indexColumn");
			indexColumn.FieldName = "Index";
			indexColumn.MaxWidth = 80;
			indexColumn.Name = "indexColumn";
			indexColumn.OptionsColumn.AllowEdit = false;
			// nameColumn
			resources.ApplyResources(nameColumn, "nameColumn");
			nameColumn.FieldName = "Name";
			nameColumn.Name = "nameColumn";
			nameColumn.OptionsColumn.AllowEdit = false;
			// typeColumn
			resources.ApplyResources(typeColumn, "typeColumn");
			typeColumn.FieldName = "Type";
			typeColumn.MaxWidth = 100;
			typeColumn.Name = "typeColumn";
			typeColumn.OptionsColumn.AllowEdit = false;
			// viewDetailsButton
			resources.ApplyResources(viewDetailsButton, "viewDetailsButton");
			viewDetailsButton.Name = "viewDetailsButton";
			viewDetailsButton.UseVisualStyleBackColor = true;
			viewDetailsButton.Click += new System.EventHandler(this.ViewDetailsButton_Click);
			// selectAllWorkpapersLabel
			resources.ApplyResources(selectAllWorkpapersLabel, "selectAllWorkpapersLabel");
			selectAllWorkpapersLabel.Name = "selectAllWorkpapersLabel";
			// _conflictGridControl
			resources.ApplyResources(this._conflictGridControl, "_conflictGridControl");
			this._conflictGridControl.MainView = this._conflictGridView;
			this._conflictGridControl.Name = "_conflictGridControl";
			this._conflictGridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit,
            this.repositoryItemPictureEdit});
			this._conflictGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._conflictGridView});
			// iconColumn
			resources.ApplyResources(iconColumn, "iconColumn");
			iconColumn.ColumnEdit = this.repositoryItemPictureEdit;
			iconColumn.FieldName = "Icon";
			iconColumn.MaxWidth = 20;
			iconColumn.Name = "iconColumn";
			iconColumn.OptionsColumn.AllowEdit = false;
			// repositoryItemPictureEdit
			this.repositoryItemPictureEdit.Name = "repositoryItemPictureEdit";
			this.repositoryItemPictureEdit.ZoomAccelerationFactor = 1D;
			// _conflictGridView
			this._conflictGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            iconColumn,
            indexColumn,
            nameColumn,
            typeColumn,
            this.localWinsColumn,
            this.remoteWinsColumn,
            this.undecidedColumn});
			this._conflictGridView.GridControl = this._conflictGridControl;
			this._conflictGridView.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
			this._conflictGridView.Name = "_conflictGridView";
			this._conflictGridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this._conflictGridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this._conflictGridView.OptionsBehavior.AutoExpandAllGroups = true;
			this._conflictGridView.OptionsBehavior.CacheValuesOnRowUpdating = DevExpress.Data.CacheRowValuesMode.Disabled;
			this._conflictGridView.OptionsCustomization.AllowFilter = false;
			this._conflictGridView.OptionsCustomization.AllowGroup = false;
			this._conflictGridView.OptionsFind.FindDelay = 5000;
			this._conflictGridView.OptionsView.ShowGroupPanel = false;
			// localWinsColumn
			this.localWinsColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.localWinsColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.localWinsColumn, "localWinsColumn");
			this.localWinsColumn.ColumnEdit = this.repositoryItemCheckEdit;
			this.localWinsColumn.FieldName = "LocalWins";
			this.localWinsColumn.MaxWidth = 70;
			this.localWinsColumn.Name = "localWinsColumn";
			// repositoryItemCheckEdit
			resources.ApplyResources(this.repositoryItemCheckEdit, "repositoryItemCheckEdit");
			this.repositoryItemCheckEdit.Name = "repositoryItemCheckEdit";
			this.repositoryItemCheckEdit.CheckedChanged += new System.EventHandler(this.RepositoryItemCheckEdit_CheckedChanged);
			//remoteWinsColumn
			this.remoteWinsColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.remoteWinsColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.remoteWinsColumn, "remoteWinsColumn");
			this.remoteWinsColumn.ColumnEdit = this.repositoryItemCheckEdit;
			this.remoteWinsColumn.FieldName = "RemoteWins";
			this.remoteWinsColumn.MaxWidth = 70;
			this.remoteWinsColumn.Name = "remoteWinsColumn";
			// undecidedColumn
			this.undecidedColumn.AppearanceHeader.Options.UseTextOptions = true;
			this.undecidedColumn.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			resources.ApplyResources(this.undecidedColumn, "undecidedColumn");
			this.undecidedColumn.ColumnEdit = this.repositoryItemCheckEdit;
			this.undecidedColumn.FieldName = "Undecided";
			this.undecidedColumn.MaxWidth = 70;
			this.undecidedColumn.Name = "undecidedColumn";
			resources.ApplyResources(this._localWinsRadioButton, "_localWinsRadioButton");
			this._localWinsRadioButton.Name = "_localWinsRadioButton";
			this._localWinsRadioButton.TabStop = true;
			this._localWinsRadioButton.UseVisualStyleBackColor = true;
			this._localWinsRadioButton.CheckedChanged += new System.EventHandler(this.LocalWinsRadioButton_CheckedChanged);
			// _remoteWinsRadioButton
			resources.ApplyResources(this._remoteWinsRadioButton, "_remoteWinsRadioButton");
			this._remoteWinsRadioButton.Name = "_remoteWinsRadioButton";
			this._remoteWinsRadioButton.TabStop = true;
			this._remoteWinsRadioButton.UseVisualStyleBackColor = true;
			this._remoteWinsRadioButton.CheckedChanged += new System.EventHandler(this.RemoteWinsRadioButton_CheckedChanged);
			// _undecidedRadioButton
			resources.ApplyResources(this._undecidedRadioButton, "_undecidedRadioButton");
			this._undecidedRadioButton.Name = "_undecidedRadioButton";
			this._undecidedRadioButton.TabStop = true;
			this._undecidedRadioButton.UseVisualStyleBackColor = true;
			this._undecidedRadioButton.CheckedChanged += new System.EventHandler(this.UndecidedRadioButton_CheckedChanged);
			this.imageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollection.ImageStream")));
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_FormClosing);
			// helpButton
			resources.ApplyResources(helpButton, "helpButton");
			helpButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
			helpButton.FlatAppearance.BorderSize = 0;
            helpButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.help_button_16;
			helpButton.Name = "helpButton";
			helpButton.UseVisualStyleBackColor = true;
			helpButton.Click += new System.EventHandler(this.HelpButton_Click);
			// Form
			this.AcceptButton = okButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = cancelButton;
			this.Controls.Add(helpButton);
			this.Controls.Add(this._conflictGridControl);
			this.Controls.Add(this._undecidedRadioButton);
			this.Controls.Add(this._remoteWinsRadioButton);
			this.Controls.Add(this._localWinsRadioButton);
			this.Controls.Add(selectAllWorkpapersLabel);
			this.Controls.Add(viewDetailsButton);
			this.Controls.Add(cancelButton);
			this.Controls.Add(okButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConflictView";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._conflictGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._conflictGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.imageCollection)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
