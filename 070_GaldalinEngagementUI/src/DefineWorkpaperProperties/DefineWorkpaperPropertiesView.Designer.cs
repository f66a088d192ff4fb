namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    partial class DefineWorkpaperPropertiesView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._gridControl = new DevExpress.XtraGrid.GridControl();
            this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._indexColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._indexTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._nameColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._nameTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._tabColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._tabLookupEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit();
            this._rollForwardColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._rollForwardLookupEdit = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            this._replaceFileWithColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._replaceFileWithButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this._overwrite = new DevExpress.XtraGrid.Columns.GridColumn();
            this._overwriteEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this._instructionsLabel = new DevExpress.XtraEditors.LabelControl();
            this._behaviorManager = new DevExpress.Utils.Behaviors.BehaviorManager();
            this._okButton = new System.Windows.Forms.Button();
            this._cancelButton = new System.Windows.Forms.Button();
            this._bulkEditButton = new System.Windows.Forms.Button();
            this._helpButton = new System.Windows.Forms.Button();
            this._toolTip = new System.Windows.Forms.ToolTip();
            this._helpIconLabel = new System.Windows.Forms.Label();
            this._instructionsAdditionalLabel = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._nameTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabLookupEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._rollForwardLookupEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._replaceFileWithButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._overwriteEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._behaviorManager)).BeginInit();
            this.SuspendLayout();
            // 
            // _gridControl
            // 
            this._gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._gridControl.Location = new System.Drawing.Point(10, 65);
            this._gridControl.MainView = this._gridView;
            this._gridControl.Name = "_gridControl";
            this._gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._indexTextEdit,
            this._nameTextEdit,
            this._tabLookupEdit,
            this._rollForwardLookupEdit,
            this._replaceFileWithButtonEdit,
            this._overwriteEdit});
            this._gridControl.Size = new System.Drawing.Size(713, 355);
            this._gridControl.TabIndex = 0;
            this._gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
            // 
            // _gridView
            // 
            this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._indexColumn,
            this._nameColumn,
            this._tabColumn,
            this._rollForwardColumn,
            this._replaceFileWithColumn,
            this._overwrite});
            this._gridView.GridControl = this._gridControl;
            this._gridView.Name = "_gridView";
            this._gridView.OptionsBehavior.EditingMode = DevExpress.XtraGrid.Views.Grid.GridEditingMode.Inplace;
            this._gridView.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsCustomization.AllowColumnMoving = false;
            this._gridView.OptionsCustomization.AllowGroup = false;
            this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._gridView.OptionsEditForm.ActionOnModifiedRowChange = DevExpress.XtraGrid.Views.Grid.EditFormModifiedAction.Save;
            this._gridView.OptionsSelection.CheckBoxSelectorColumnWidth = 30;
            this._gridView.OptionsSelection.MultiSelect = true;
            this._gridView.OptionsSelection.ShowCheckBoxSelectorInColumnHeader = DevExpress.Utils.DefaultBoolean.True;
            this._gridView.OptionsView.AllowHtmlDrawHeaders = true;
            this._gridView.OptionsView.ShowGroupPanel = false;
            this._gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridView_SelectionChanged);
            this._gridView.ShowingEditor += new System.ComponentModel.CancelEventHandler(this.GridView_ShowingEditor);
            this._gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.GridView_CellValueChanged);
            this._gridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.GridView_InvalidRowException);
            this._gridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.GridView_ValidateRow);
            this._gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.GridView_ValidatingEditor);
            this._gridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.GridView_InvalidValueException);
            // 
            // _indexColumn
            // 
            this._indexColumn.Caption = "Index";
            this._indexColumn.ColumnEdit = this._indexTextEdit;
            this._indexColumn.FieldName = "Index";
            this._indexColumn.MaxWidth = 80;
            this._indexColumn.Name = "_indexColumn";
            this._indexColumn.ToolTip = "Index";
            this._indexColumn.Visible = true;
            this._indexColumn.VisibleIndex = 0;
            this._indexColumn.Width = 68;
            // 
            // _indexTextEdit
            // 
            this._indexTextEdit.AutoHeight = false;
            this._indexTextEdit.MaxLength = 8;
            this._indexTextEdit.Name = "_indexTextEdit";
            this._indexTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.TextEdit_ParseEditValue);
            // 
            // _nameColumn
            // 
            this._nameColumn.Caption = "<b><color=red>*</color></b> Workpaper Name";
            this._nameColumn.ColumnEdit = this._nameTextEdit;
            this._nameColumn.FieldName = "Name";
            this._nameColumn.Name = "_nameColumn";
            this._nameColumn.ToolTip = "Workpaper Name";
            this._nameColumn.Visible = true;
            this._nameColumn.VisibleIndex = 1;
            this._nameColumn.Width = 142;
            // 
            // _nameTextEdit
            // 
            this._nameTextEdit.AutoHeight = false;
            this._nameTextEdit.MaxLength = 64;
            this._nameTextEdit.Name = "_nameTextEdit";
            this._nameTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.TextEdit_ParseEditValue);
            // 
            // _tabColumn
            // 
            this._tabColumn.Caption = "Tab Location";
            this._tabColumn.ColumnEdit = this._tabLookupEdit;
            this._tabColumn.FieldName = "Tab";
            this._tabColumn.Name = "_tabColumn";
            this._tabColumn.ToolTip = "Tab Location";
            this._tabColumn.Visible = true;
            this._tabColumn.VisibleIndex = 2;
            this._tabColumn.Width = 142;
            // 
            // _tabLookupEdit
            // 
            this._tabLookupEdit.AutoHeight = false;
            this._tabLookupEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._tabLookupEdit.DisplayMember = "DisplayText";
            this._tabLookupEdit.Name = "_tabLookupEdit";
            this._tabLookupEdit.ValueMember = "Id";
            // 
            // _rollForwardColumn
            // 
            this._rollForwardColumn.Caption = "Roll Forward";
            this._rollForwardColumn.ColumnEdit = this._rollForwardLookupEdit;
            this._rollForwardColumn.FieldName = "RollforwardId";
            this._rollForwardColumn.Name = "_rollForwardColumn";
            this._rollForwardColumn.ToolTip = "Roll Forward";
            this._rollForwardColumn.Visible = true;
            this._rollForwardColumn.VisibleIndex = 3;
            this._rollForwardColumn.Width = 142;
            // 
            // _rollForwardLookupEdit
            // 
            this._rollForwardLookupEdit.AutoHeight = false;
            this._rollForwardLookupEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this._rollForwardLookupEdit.Name = "_rollForwardLookupEdit";
            // 
            // _replaceFileWithColumn
            // 
            this._replaceFileWithColumn.Caption = "Replace File With ...";
            this._replaceFileWithColumn.ColumnEdit = this._replaceFileWithButtonEdit;
            this._replaceFileWithColumn.FieldName = "ReplaceFileWith";
            this._replaceFileWithColumn.Name = "_replaceFileWithColumn";
            this._replaceFileWithColumn.ToolTip = "Replace File With ...";
            this._replaceFileWithColumn.Visible = true;
            this._replaceFileWithColumn.VisibleIndex = 4;
            this._replaceFileWithColumn.Width = 150;
            // 
            // _replaceFileWithButtonEdit
            // 
            this._replaceFileWithButtonEdit.AutoHeight = false;
            this._replaceFileWithButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this._replaceFileWithButtonEdit.MaxLength = 255;
            this._replaceFileWithButtonEdit.Name = "_replaceFileWithButtonEdit";
            this._replaceFileWithButtonEdit.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.ReplaceFileWith_ButtonClick);
            // 
            // _overwrite
            // 
            this._overwrite.Caption = "Overwrite";
            this._overwrite.ColumnEdit = this._overwriteEdit;
            this._overwrite.FieldName = "Overwrite";
            this._overwrite.Name = "_overwrite";
            this._overwrite.Width = 60;
            // 
            // _overwriteEdit
            // 
            this._overwriteEdit.AutoHeight = false;
            this._overwriteEdit.Name = "_overwriteEdit";
            // 
            // _instructionsLabel
            // 
            this._instructionsLabel.AllowHtmlString = true;
            this._instructionsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._instructionsLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._instructionsLabel.Location = new System.Drawing.Point(12, 9);
            this._instructionsLabel.Name = "_instructionsLabel";
            this._instructionsLabel.Size = new System.Drawing.Size(455, 13);
            this._instructionsLabel.TabIndex = 1;
            this._instructionsLabel.Text = "Edit individual cells of the grid and/or click Bulk Edit to make edits to cells i" +
    "n multiple rows.";
            // 
            // _okButton
            // 
            this._okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._okButton.Location = new System.Drawing.Point(567, 425);
            this._okButton.Name = "_okButton";
            this._okButton.Size = new System.Drawing.Size(75, 23);
            this._okButton.TabIndex = 2;
            this._okButton.Text = "OK";
            this._okButton.UseVisualStyleBackColor = true;
            this._okButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // _cancelButton
            // 
            this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._cancelButton.CausesValidation = false;
            this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._cancelButton.Location = new System.Drawing.Point(648, 425);
            this._cancelButton.Name = "_cancelButton";
            this._cancelButton.Size = new System.Drawing.Size(75, 23);
            this._cancelButton.TabIndex = 3;
            this._cancelButton.Text = "Cancel";
            // 
            // _bulkEditButton
            // 
            this._bulkEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._bulkEditButton.FlatAppearance.BorderSize = 0;
            this._bulkEditButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._bulkEditButton.Image = global::Galdalin.Engagement.UI.Properties.Resources.edit_16;
            this._bulkEditButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._bulkEditButton.Location = new System.Drawing.Point(638, 35);
            this._bulkEditButton.Name = "_bulkEditButton";
            this._bulkEditButton.Size = new System.Drawing.Size(85, 23);
            this._bulkEditButton.TabIndex = 5;
            this._bulkEditButton.Text = "&Bulk Edit ...";
            this._bulkEditButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._bulkEditButton.Click += new System.EventHandler(this.BulkEditButton_Click);
            // 
            // _helpButton
            // 
            this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._helpButton.BackgroundImage = global::Galdalin.Engagement.UI.Properties.Resources.help_button_16;
            this._helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this._helpButton.FlatAppearance.BorderSize = 0;
            this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._helpButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 0.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._helpButton.ForeColor = System.Drawing.SystemColors.Control;
            this._helpButton.Location = new System.Drawing.Point(707, 5);
            this._helpButton.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this._helpButton.Name = "_helpButton";
            this._helpButton.Size = new System.Drawing.Size(16, 16);
            this._helpButton.TabIndex = 4;
            this._helpButton.Text = "&H";
            this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // _helpIconLabel
            // 
            this._helpIconLabel.Image = global::Galdalin.Engagement.UI.Properties.Resources.bubble_help;
            this._helpIconLabel.Location = new System.Drawing.Point(313, 37);
            this._helpIconLabel.Name = "_helpIconLabel";
            this._helpIconLabel.Size = new System.Drawing.Size(15, 15);
            this._helpIconLabel.TabIndex = 6;
            this._toolTip.SetToolTip(this._helpIconLabel, "Enter an exact match of the Index and Workpaper Name of a Placeholder\r\nor Manual " +
        "Workpaper in the binder to replace it.\r\n\r\n");
            // 
            // _instructionsAdditionalLabel
            // 
            this._instructionsAdditionalLabel.AllowHtmlString = true;
            this._instructionsAdditionalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._instructionsAdditionalLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._instructionsAdditionalLabel.Location = new System.Drawing.Point(12, 37);
            this._instructionsAdditionalLabel.Name = "_instructionsAdditionalLabel";
            this._instructionsAdditionalLabel.Size = new System.Drawing.Size(298, 13);
            this._instructionsAdditionalLabel.TabIndex = 7;
            this._instructionsAdditionalLabel.Text = "Note:\u00A0Placeholders and Manual\u00A0Workpapers can\u00A0be\u00A0replaced.";
            // 
            // DefineWorkpaperPropertiesView
            // 
            this.AcceptButton = this._okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this._cancelButton;
            this.ClientSize = new System.Drawing.Size(732, 453);
            this.Controls.Add(this._instructionsAdditionalLabel);
            this.Controls.Add(this._helpIconLabel);
            this.Controls.Add(this._okButton);
            this.Controls.Add(this._bulkEditButton);
            this.Controls.Add(this._helpButton);
            this.Controls.Add(this._cancelButton);
            this.Controls.Add(this._instructionsLabel);
            this.Controls.Add(this._gridControl);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(549, 323);
            this.Name = "DefineWorkpaperPropertiesView";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Define Workpaper Properties";
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.Form_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._indexTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._nameTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._tabLookupEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._rollForwardLookupEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._replaceFileWithButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._overwriteEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._behaviorManager)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl _gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
        private DevExpress.XtraGrid.Columns.GridColumn _indexColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _indexTextEdit;
        private DevExpress.XtraGrid.Columns.GridColumn _nameColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _nameTextEdit;
        private DevExpress.XtraGrid.Columns.GridColumn _tabColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTreeListLookUpEdit _tabLookupEdit;
        private DevExpress.XtraGrid.Columns.GridColumn _rollForwardColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _rollForwardLookupEdit;
        private DevExpress.XtraGrid.Columns.GridColumn _replaceFileWithColumn;
        private DevExpress.XtraEditors.LabelControl _instructionsLabel;
        private DevExpress.Utils.Behaviors.BehaviorManager _behaviorManager;
        private System.Windows.Forms.Button _okButton;
        private System.Windows.Forms.Button _cancelButton;
        private System.Windows.Forms.Button _bulkEditButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit _replaceFileWithButtonEdit;
        private System.Windows.Forms.Button _helpButton;
        private System.Windows.Forms.ToolTip _toolTip;
        private DevExpress.XtraGrid.Columns.GridColumn _overwrite;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit _overwriteEdit;
        private System.Windows.Forms.Label _helpIconLabel;
        private DevExpress.XtraEditors.LabelControl _instructionsAdditionalLabel;
    }
}
