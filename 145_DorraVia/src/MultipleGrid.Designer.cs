namespace DorraVia
{
    partial class MultipleGrid
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelHeading;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonHelp;
        private DevExpress.XtraGrid.GridControl gridControlSelectedWPs;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewSelectedWPs;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWPIndex;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnWPName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTabLocation;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRollForward;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnResponses;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMergeRowCust;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepProgSteps;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepCustProgSteps;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepModProgSteps;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnReplaceFileWith;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit repositoryItemPopupContainerEditTabLocation;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxResponses;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxNAResponses;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkMergeRowCust;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepProgSteps;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepCustProgSteps;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepModProgSteps;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxRollForward;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditReplaceFileWith;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlTabLocation;
        private System.Windows.Forms.TreeView treeViewTabLocation;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnOverwrite;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCustomization;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepAnswer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKeepComment;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkOverwrite;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepComment;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkKeepAnswer;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemChkMergeCustom;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxForKT;
        private System.Windows.Forms.Button buttonProperty;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageListforManualWp;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListWMNotRF;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListKTNotRF;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListManualNotRF;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemListKCWP;
        private System.Windows.Forms.Label labelWarning;
        private DevExpress.XtraEditors.LabelControl _instructionsAdditionalLabel;
        private System.Windows.Forms.Label _helpIconLabel;
        private System.Windows.Forms.ToolTip _toolTip;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            this.labelHeading = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonHelp = new System.Windows.Forms.Button();
            this.gridControlSelectedWPs = new DevExpress.XtraGrid.GridControl();
            this.gridViewSelectedWPs = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnWPIndex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnWPName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnTabLocation = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPopupContainerEditTabLocation = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.popupContainerControlTabLocation = new DevExpress.XtraEditors.PopupContainerControl();
            this.treeViewTabLocation = new System.Windows.Forms.TreeView();
            this.gridColumnRollForward = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnReplaceFileWith = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemButtonEditReplaceFileWith = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.gridColumnResponses = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMergeRowCust = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkMergeRowCust = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepProgSteps = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepProgSteps = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepCustProgSteps = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepCustProgSteps = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepModProgSteps = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepModProgSteps = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnOverwrite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkOverwrite = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepAnswer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepAnswer = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnKeepComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkKeepComment = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridColumnCustomization = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemChkMergeCustom = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemImageComboBoxRollForward = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxResponses = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxNAResponses = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageComboBoxForKT = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemImageListforManualWp = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListWMNotRF = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListKTNotRF = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListKCWP = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.repositoryItemListManualNotRF = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.buttonProperty = new System.Windows.Forms.Button();
            this.labelWarning = new System.Windows.Forms.Label();
            this._instructionsAdditionalLabel = new DevExpress.XtraEditors.LabelControl();
            this._helpIconLabel = new System.Windows.Forms.Label();
            this._toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedWPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedWPs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditTabLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlTabLocation)).BeginInit();
            this.popupContainerControlTabLocation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditReplaceFileWith)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkMergeRowCust)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepProgSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepCustProgSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepModProgSteps)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkOverwrite)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepAnswer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkMergeCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRollForward)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxResponses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxNAResponses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxForKT)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageListforManualWp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListWMNotRF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListKTNotRF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListKCWP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListManualNotRF)).BeginInit();
            this.SuspendLayout();
            // 
            // labelHeading
            // 
            this.labelHeading.Location = new System.Drawing.Point(16, 13);
            this.labelHeading.Name = "labelHeading";
            this.labelHeading.Size = new System.Drawing.Size(664, 40);
            this.labelHeading.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(443, 348);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(524, 348);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new System.Drawing.Point(605, 348);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new System.Drawing.Size(75, 23);
            this.buttonHelp.TabIndex = 3;
            this.buttonHelp.Text = "&Help";
            this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
            // 
            // gridControlSelectedWPs
            // 
            this.gridControlSelectedWPs.Location = new System.Drawing.Point(16, 108);
            this.gridControlSelectedWPs.MainView = this.gridViewSelectedWPs;
            this.gridControlSelectedWPs.Name = "gridControlSelectedWPs";
            this.gridControlSelectedWPs.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPopupContainerEditTabLocation,
            this.repositoryItemImageComboBoxRollForward,
            this.repositoryItemButtonEditReplaceFileWith,
            this.repositoryItemImageComboBoxResponses,
            this.repositoryItemImageComboBoxNAResponses,
            this.repositoryItemChkMergeRowCust,
            this.repositoryItemChkKeepProgSteps,
            this.repositoryItemChkKeepCustProgSteps,
            this.repositoryItemChkKeepModProgSteps,
            this.repositoryItemChkOverwrite,
            this.repositoryItemChkKeepComment,
            this.repositoryItemChkKeepAnswer,
            this.repositoryItemChkMergeCustom,
            this.repositoryItemImageComboBoxForKT,
            this.repositoryItemImageListforManualWp,
            this.repositoryItemListWMNotRF,
            this.repositoryItemListKTNotRF,
            this.repositoryItemListKCWP,
            this.repositoryItemListManualNotRF});
            this.gridControlSelectedWPs.Size = new System.Drawing.Size(664, 230);
            this.gridControlSelectedWPs.TabIndex = 0;
            this.gridControlSelectedWPs.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewSelectedWPs});
            // 
            // gridViewSelectedWPs
            // 
            this.gridViewSelectedWPs.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnWPIndex,
            this.gridColumnWPName,
            this.gridColumnTabLocation,
            this.gridColumnRollForward,
            this.gridColumnReplaceFileWith,
            this.gridColumnResponses,
            this.gridColumnMergeRowCust,
            this.gridColumnKeepProgSteps,
            this.gridColumnKeepCustProgSteps,
            this.gridColumnKeepModProgSteps,
            this.gridColumnOverwrite,
            this.gridColumnKeepAnswer,
            this.gridColumnKeepComment,
            this.gridColumnCustomization});
            this.gridViewSelectedWPs.GridControl = this.gridControlSelectedWPs;
            this.gridViewSelectedWPs.Name = "gridViewSelectedWPs";
            this.gridViewSelectedWPs.OptionsSelection.MultiSelect = true;
            this.gridViewSelectedWPs.OptionsView.ColumnAutoWidth = false;
            this.gridViewSelectedWPs.OptionsView.ShowGroupPanel = false;
            this.gridViewSelectedWPs.OptionsView.ShowIndicator = false;
            this.gridViewSelectedWPs.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridViewSelectedWPs_CustomRowCellEdit);
            this.gridViewSelectedWPs.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewSelectedWPs_FocusedRowChanged);
            this.gridViewSelectedWPs.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.gridViewSelectedWPs_ValidatingEditor);
            // 
            // gridColumnWPIndex
            // 
            this.gridColumnWPIndex.Caption = "Index";
            this.gridColumnWPIndex.FieldName = "wpIndex";
            this.gridColumnWPIndex.Name = "gridColumnWPIndex";
            this.gridColumnWPIndex.OptionsFilter.AllowFilter = false;
            this.gridColumnWPIndex.Visible = true;
            this.gridColumnWPIndex.VisibleIndex = 0;
            this.gridColumnWPIndex.Width = 71;
            // 
            // gridColumnWPName
            // 
            this.gridColumnWPName.Caption = "Workpaper Name*";
            this.gridColumnWPName.FieldName = "workpaperName";
            this.gridColumnWPName.Name = "gridColumnWPName";
            this.gridColumnWPName.OptionsFilter.AllowFilter = false;
            this.gridColumnWPName.Visible = true;
            this.gridColumnWPName.VisibleIndex = 1;
            this.gridColumnWPName.Width = 99;
            // 
            // gridColumnTabLocation
            // 
            this.gridColumnTabLocation.Caption = "Tab Location";
            this.gridColumnTabLocation.ColumnEdit = this.repositoryItemPopupContainerEditTabLocation;
            this.gridColumnTabLocation.FieldName = "tabLocation";
            this.gridColumnTabLocation.Name = "gridColumnTabLocation";
            this.gridColumnTabLocation.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnTabLocation.OptionsFilter.AllowFilter = false;
            this.gridColumnTabLocation.Visible = true;
            this.gridColumnTabLocation.VisibleIndex = 2;
            this.gridColumnTabLocation.Width = 80;
            // 
            // repositoryItemPopupContainerEditTabLocation
            // 
            this.repositoryItemPopupContainerEditTabLocation.AutoHeight = false;
            this.repositoryItemPopupContainerEditTabLocation.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemPopupContainerEditTabLocation.Name = "repositoryItemPopupContainerEditTabLocation";
            this.repositoryItemPopupContainerEditTabLocation.PopupControl = this.popupContainerControlTabLocation;
            this.repositoryItemPopupContainerEditTabLocation.ShowPopupCloseButton = false;
            this.repositoryItemPopupContainerEditTabLocation.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.repositoryItemPopupContainerEditTabLocation_QueryResultValue);
            this.repositoryItemPopupContainerEditTabLocation.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.repositoryItemPopupContainerEditTabLocation_QueryPopUp);
            // 
            // popupContainerControlTabLocation
            // 
            this.popupContainerControlTabLocation.Controls.Add(this.treeViewTabLocation);
            this.popupContainerControlTabLocation.Location = new System.Drawing.Point(31, 205);
            this.popupContainerControlTabLocation.Name = "popupContainerControlTabLocation";
            this.popupContainerControlTabLocation.Size = new System.Drawing.Size(172, 108);
            this.popupContainerControlTabLocation.TabIndex = 5;
            // 
            // treeViewTabLocation
            // 
            this.treeViewTabLocation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewTabLocation.Location = new System.Drawing.Point(0, 0);
            this.treeViewTabLocation.Name = "treeViewTabLocation";
            this.treeViewTabLocation.Size = new System.Drawing.Size(172, 108);
            this.treeViewTabLocation.TabIndex = 0;
            this.treeViewTabLocation.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewTabLocation_AfterSelect);
            this.treeViewTabLocation.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeViewTabLocation_KeyDown);
            // 
            // gridColumnRollForward
            // 
            this.gridColumnRollForward.Caption = "Roll Forward";
            this.gridColumnRollForward.FieldName = "rollForward";
            this.gridColumnRollForward.Name = "gridColumnRollForward";
            this.gridColumnRollForward.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnRollForward.OptionsFilter.AllowFilter = false;
            this.gridColumnRollForward.Visible = true;
            this.gridColumnRollForward.VisibleIndex = 3;
            this.gridColumnRollForward.Width = 88;
            // 
            // gridColumnReplaceFileWith
            // 
            this.gridColumnReplaceFileWith.Caption = "Replace File With...";
            this.gridColumnReplaceFileWith.ColumnEdit = this.repositoryItemButtonEditReplaceFileWith;
            this.gridColumnReplaceFileWith.FieldName = "replaceFileWith";
            this.gridColumnReplaceFileWith.Name = "gridColumnReplaceFileWith";
            this.gridColumnReplaceFileWith.OptionsFilter.AllowFilter = false;
            this.gridColumnReplaceFileWith.Visible = true;
            this.gridColumnReplaceFileWith.VisibleIndex = 4;
            this.gridColumnReplaceFileWith.Width = 95;
            // 
            // repositoryItemButtonEditReplaceFileWith
            // 
            this.repositoryItemButtonEditReplaceFileWith.AutoHeight = false;
            this.repositoryItemButtonEditReplaceFileWith.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis, "", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleCenter, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "Select Replacement File", null, null, true)});
            this.repositoryItemButtonEditReplaceFileWith.Name = "repositoryItemButtonEditReplaceFileWith";
            this.repositoryItemButtonEditReplaceFileWith.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.repositoryItemButtonEditReplaceFileWith_ButtonClick);
            // 
            // gridColumnResponses
            // 
            this.gridColumnResponses.Caption = "Responses";
            this.gridColumnResponses.FieldName = "responses";
            this.gridColumnResponses.Name = "gridColumnResponses";
            this.gridColumnResponses.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnResponses.OptionsFilter.AllowFilter = false;
            this.gridColumnResponses.Tag = "KC";
            this.gridColumnResponses.Visible = true;
            this.gridColumnResponses.VisibleIndex = 5;
            this.gridColumnResponses.Width = 88;
            // 
            // gridColumnMergeRowCust
            // 
            this.gridColumnMergeRowCust.Caption = "Merge Row Customizations";
            this.gridColumnMergeRowCust.ColumnEdit = this.repositoryItemChkMergeRowCust;
            this.gridColumnMergeRowCust.FieldName = "MergeRowCustomizations";
            this.gridColumnMergeRowCust.Name = "gridColumnMergeRowCust";
            this.gridColumnMergeRowCust.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnMergeRowCust.OptionsFilter.AllowFilter = false;
            this.gridColumnMergeRowCust.Tag = "KC";
            this.gridColumnMergeRowCust.Visible = true;
            this.gridColumnMergeRowCust.VisibleIndex = 6;
            this.gridColumnMergeRowCust.Width = 88;
            // 
            // repositoryItemChkMergeRowCust
            // 
            this.repositoryItemChkMergeRowCust.AutoHeight = false;
            this.repositoryItemChkMergeRowCust.Name = "repositoryItemChkMergeRowCust";
            this.repositoryItemChkMergeRowCust.CheckedChanged += new System.EventHandler(this.repositoryItemChkMergeRowCust_CheckedChanged);
            // 
            // gridColumnKeepProgSteps
            // 
            this.gridColumnKeepProgSteps.Caption = "Keep Program Steps";
            this.gridColumnKeepProgSteps.ColumnEdit = this.repositoryItemChkKeepProgSteps;
            this.gridColumnKeepProgSteps.FieldName = "KeepProgramSteps";
            this.gridColumnKeepProgSteps.Name = "gridColumnKeepProgSteps";
            this.gridColumnKeepProgSteps.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepProgSteps.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepProgSteps.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepProgSteps.Tag = "KC";
            this.gridColumnKeepProgSteps.Visible = true;
            this.gridColumnKeepProgSteps.VisibleIndex = 8;
            this.gridColumnKeepProgSteps.Width = 56;
            // 
            // repositoryItemChkKeepProgSteps
            // 
            this.repositoryItemChkKeepProgSteps.AutoHeight = false;
            this.repositoryItemChkKeepProgSteps.Name = "repositoryItemChkKeepProgSteps";
            this.repositoryItemChkKeepProgSteps.CheckedChanged += new System.EventHandler(this.repositoryItemChkKeepProgSteps_CheckedChanged);
            // 
            // gridColumnKeepCustProgSteps
            // 
            this.gridColumnKeepCustProgSteps.Caption = "Keep Custom Program Steps";
            this.gridColumnKeepCustProgSteps.ColumnEdit = this.repositoryItemChkKeepCustProgSteps;
            this.gridColumnKeepCustProgSteps.FieldName = "KeepCustomProgramSteps";
            this.gridColumnKeepCustProgSteps.Name = "gridColumnKeepCustProgSteps";
            this.gridColumnKeepCustProgSteps.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepCustProgSteps.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepCustProgSteps.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepCustProgSteps.Tag = "KC";
            this.gridColumnKeepCustProgSteps.Visible = true;
            this.gridColumnKeepCustProgSteps.VisibleIndex = 7;
            this.gridColumnKeepCustProgSteps.Width = 56;
            // 
            // repositoryItemChkKeepCustProgSteps
            // 
            this.repositoryItemChkKeepCustProgSteps.AutoHeight = false;
            this.repositoryItemChkKeepCustProgSteps.Name = "repositoryItemChkKeepCustProgSteps";
            this.repositoryItemChkKeepCustProgSteps.CheckedChanged += new System.EventHandler(this.repositoryItemChkKeepCustProgSteps_CheckedChanged);
            // 
            // gridColumnKeepModProgSteps
            // 
            this.gridColumnKeepModProgSteps.Caption = "Keep Modified Program Steps";
            this.gridColumnKeepModProgSteps.ColumnEdit = this.repositoryItemChkKeepModProgSteps;
            this.gridColumnKeepModProgSteps.FieldName = "KeepModifiedProgramSteps";
            this.gridColumnKeepModProgSteps.Name = "gridColumnKeepModProgSteps";
            this.gridColumnKeepModProgSteps.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepModProgSteps.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepModProgSteps.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepModProgSteps.Tag = "KC";
            this.gridColumnKeepModProgSteps.Visible = true;
            this.gridColumnKeepModProgSteps.VisibleIndex = 9;
            this.gridColumnKeepModProgSteps.Width = 56;
            // 
            // repositoryItemChkKeepModProgSteps
            // 
            this.repositoryItemChkKeepModProgSteps.AutoHeight = false;
            this.repositoryItemChkKeepModProgSteps.Name = "repositoryItemChkKeepModProgSteps";
            this.repositoryItemChkKeepModProgSteps.CheckedChanged += new System.EventHandler(this.repositoryItemChkKeepModProgSteps_CheckedChanged);
            // 
            // gridColumnOverwrite
            // 
            this.gridColumnOverwrite.Caption = "Overwrite Existing Workpaper";
            this.gridColumnOverwrite.ColumnEdit = this.repositoryItemChkOverwrite;
            this.gridColumnOverwrite.FieldName = "overwrite";
            this.gridColumnOverwrite.Name = "gridColumnOverwrite";
            this.gridColumnOverwrite.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnOverwrite.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnOverwrite.OptionsFilter.AllowFilter = false;
            this.gridColumnOverwrite.Visible = true;
            this.gridColumnOverwrite.VisibleIndex = 10;
            this.gridColumnOverwrite.Width = 56;
            // 
            // repositoryItemChkOverwrite
            // 
            this.repositoryItemChkOverwrite.AutoHeight = false;
            this.repositoryItemChkOverwrite.Name = "repositoryItemChkOverwrite";
            this.repositoryItemChkOverwrite.CheckedChanged += new System.EventHandler(this.repositoryItemChkOverwrite_CheckedChanged);
            // 
            // gridColumnKeepAnswer
            // 
            this.gridColumnKeepAnswer.Caption = "Keep answers";
            this.gridColumnKeepAnswer.ColumnEdit = this.repositoryItemChkKeepAnswer;
            this.gridColumnKeepAnswer.FieldName = "keepAnswers";
            this.gridColumnKeepAnswer.Name = "gridColumnKeepAnswer";
            this.gridColumnKeepAnswer.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepAnswer.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepAnswer.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepAnswer.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.gridColumnKeepAnswer.Tag = "KT";
            this.gridColumnKeepAnswer.Visible = true;
            this.gridColumnKeepAnswer.VisibleIndex = 11;
            this.gridColumnKeepAnswer.Width = 56;
            // 
            // repositoryItemChkKeepAnswer
            // 
            this.repositoryItemChkKeepAnswer.AutoHeight = false;
            this.repositoryItemChkKeepAnswer.Name = "repositoryItemChkKeepAnswer";
            // 
            // gridColumnKeepComment
            // 
            this.gridColumnKeepComment.Caption = "Keep comments";
            this.gridColumnKeepComment.ColumnEdit = this.repositoryItemChkKeepComment;
            this.gridColumnKeepComment.FieldName = "keepComments";
            this.gridColumnKeepComment.Name = "gridColumnKeepComment";
            this.gridColumnKeepComment.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnKeepComment.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnKeepComment.OptionsFilter.AllowFilter = false;
            this.gridColumnKeepComment.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.gridColumnKeepComment.Tag = "KT";
            this.gridColumnKeepComment.Visible = true;
            this.gridColumnKeepComment.VisibleIndex = 12;
            this.gridColumnKeepComment.Width = 56;
            // 
            // repositoryItemChkKeepComment
            // 
            this.repositoryItemChkKeepComment.AutoHeight = false;
            this.repositoryItemChkKeepComment.Name = "repositoryItemChkKeepComment";
            // 
            // gridColumnCustomization
            // 
            this.gridColumnCustomization.Caption = "Merge row customizations from prior year workpaper";
            this.gridColumnCustomization.ColumnEdit = this.repositoryItemChkMergeCustom;
            this.gridColumnCustomization.FieldName = "mergePriorRowCustomization";
            this.gridColumnCustomization.Name = "gridColumnCustomization";
            this.gridColumnCustomization.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.gridColumnCustomization.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnCustomization.OptionsFilter.AllowFilter = false;
            this.gridColumnCustomization.OptionsFilter.ImmediateUpdateAutoFilter = false;
            this.gridColumnCustomization.Tag = "KT";
            this.gridColumnCustomization.Visible = true;
            this.gridColumnCustomization.VisibleIndex = 13;
            this.gridColumnCustomization.Width = 70;
            // 
            // repositoryItemChkMergeCustom
            // 
            this.repositoryItemChkMergeCustom.AutoHeight = false;
            this.repositoryItemChkMergeCustom.Name = "repositoryItemChkMergeCustom";
            // 
            // repositoryItemImageComboBoxRollForward
            // 
            this.repositoryItemImageComboBoxRollForward.AutoHeight = false;
            this.repositoryItemImageComboBoxRollForward.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxRollForward.Name = "repositoryItemImageComboBoxRollForward";
            this.repositoryItemImageComboBoxRollForward.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemImageComboBoxResponses
            // 
            this.repositoryItemImageComboBoxResponses.AutoHeight = false;
            this.repositoryItemImageComboBoxResponses.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxResponses.Name = "repositoryItemImageComboBoxResponses";
            this.repositoryItemImageComboBoxResponses.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxResponses_SelectedIndexChanged);
            // 
            // repositoryItemImageComboBoxNAResponses
            // 
            this.repositoryItemImageComboBoxNAResponses.AutoHeight = false;
            this.repositoryItemImageComboBoxNAResponses.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxNAResponses.Name = "repositoryItemImageComboBoxNAResponses";
            // 
            // repositoryItemImageComboBoxForKT
            // 
            this.repositoryItemImageComboBoxForKT.AutoHeight = false;
            this.repositoryItemImageComboBoxForKT.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageComboBoxForKT.Name = "repositoryItemImageComboBoxForKT";
            this.repositoryItemImageComboBoxForKT.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemImageListforManualWp
            // 
            this.repositoryItemImageListforManualWp.AutoHeight = false;
            this.repositoryItemImageListforManualWp.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemImageListforManualWp.Name = "repositoryItemImageListforManualWp";
            this.repositoryItemImageListforManualWp.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListWMNotRF
            // 
            this.repositoryItemListWMNotRF.AutoHeight = false;
            this.repositoryItemListWMNotRF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListWMNotRF.Name = "repositoryItemListWMNotRF";
            this.repositoryItemListWMNotRF.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListKTNotRF
            // 
            this.repositoryItemListKTNotRF.AutoHeight = false;
            this.repositoryItemListKTNotRF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListKTNotRF.Name = "repositoryItemListKTNotRF";
            this.repositoryItemListKTNotRF.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListKCWP
            // 
            this.repositoryItemListKCWP.AutoHeight = false;
            this.repositoryItemListKCWP.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListKCWP.Name = "repositoryItemListKCWP";
            this.repositoryItemListKCWP.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // repositoryItemListManualNotRF
            // 
            this.repositoryItemListManualNotRF.AutoHeight = false;
            this.repositoryItemListManualNotRF.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.repositoryItemListManualNotRF.Name = "repositoryItemListManualNotRF";
            this.repositoryItemListManualNotRF.SelectedIndexChanged += new System.EventHandler(this.repositoryItemImageComboBoxRollForward_SelectedIndexChanged);
            // 
            // buttonProperty
            // 
            this.buttonProperty.Location = new System.Drawing.Point(20, 348);
            this.buttonProperty.Name = "buttonProperty";
            this.buttonProperty.Size = new System.Drawing.Size(124, 26);
            this.buttonProperty.TabIndex = 7;
            this.buttonProperty.Text = "Edit Mutiple Options";
            this.buttonProperty.UseVisualStyleBackColor = true;
            this.buttonProperty.Click += new System.EventHandler(this.buttonProperty_Click);
            // 
            // labelWarning
            // 
            this.labelWarning.Location = new System.Drawing.Point(16, 58);
            this.labelWarning.Name = "labelWarning";
            this.labelWarning.Size = new System.Drawing.Size(664, 30);
            this.labelWarning.TabIndex = 8;
            // 
            // _instructionsAdditionalLabel
            // 
            this._instructionsAdditionalLabel.AllowHtmlString = true;
            this._instructionsAdditionalLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._instructionsAdditionalLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this._instructionsAdditionalLabel.Location = new System.Drawing.Point(16, 89);
            this._instructionsAdditionalLabel.Name = "_instructionsAdditionalLabel";
            this._instructionsAdditionalLabel.Size = new System.Drawing.Size(298, 13);
            this._instructionsAdditionalLabel.TabIndex = 10;
            this._instructionsAdditionalLabel.Text = "Note:\u00A0Placeholders and Manual\u00A0Workpapers can\u00A0be\u00A0replaced.";
            // 
            // _helpIconLabel
            // 
            this._helpIconLabel.Image = global::DorraVia.Properties.Resources.bubble_help;
            this._helpIconLabel.Location = new System.Drawing.Point(317, 89);
            this._helpIconLabel.Name = "_helpIconLabel";
            this._helpIconLabel.Size = new System.Drawing.Size(15, 15);
            this._helpIconLabel.TabIndex = 9;
            this._toolTip.SetToolTip(this._helpIconLabel, "Enter an exact match of the Index and Workpaper Name of a Placeholder\r\nor Manual Workpaper in the binder and select Overwrite to replace it.\r\n\r\n");
            // 
            // MultipleGrid
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(694, 382);
            this.Controls.Add(this._instructionsAdditionalLabel);
            this.Controls.Add(this._helpIconLabel);
            this.Controls.Add(this.labelWarning);
            this.Controls.Add(this.buttonProperty);
            this.Controls.Add(this.popupContainerControlTabLocation);
            this.Controls.Add(this.gridControlSelectedWPs);
            this.Controls.Add(this.buttonHelp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelHeading);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MultipleGrid";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Selected Workpapers Properties";
            this.Load += new System.EventHandler(this.FormSelectedWPsProp_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlSelectedWPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewSelectedWPs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPopupContainerEditTabLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlTabLocation)).EndInit();
            this.popupContainerControlTabLocation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditReplaceFileWith)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkMergeRowCust)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepProgSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepCustProgSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepModProgSteps)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkOverwrite)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepAnswer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkKeepComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemChkMergeCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxRollForward)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxResponses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxNAResponses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxForKT)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageListforManualWp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListWMNotRF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListKTNotRF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListKCWP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemListManualNotRF)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
