/*
 * Shows a maximized window where the user picks a binder-status choice and an optional date range,
 * loads the binder list into a check-box grid, narrows it further with grid column filters, and
 * passes the checked rows to a WarningMessage dialog for deletion. On load the form fills the
 * status combo, restores a saved grid layout, writes a partly bold header, and puts in its title
 * the server name from the CFRServer row flagged local in the CentralAdmin database. Update Report
 * fetches binders once into a cached DataView; later clicks only replace column filters. The
 * date-range combo decides which date column gets a start-to-end filter. Filter changes and grid
 * repaints keep the total, selected and unselected counters, the button states and
 * BinderOperations.SelectedRows in step, and closing the form writes the grid layout back to the
 * XML file that load reads.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using System.Data;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using QuaneDor.Business;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Data.SqlClient;
using Microsoft.Win32;
using DevExpress.Data.Filtering;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views;

namespace QuaneDor.UI
{
    public class DeleteBinders : Form
    {

        /// <summary>
        /// Bare file name, combined with Program.OutputPath both when the layout is restored on
        /// load and when it is saved on closing, so the two paths always match.
        /// </summary>
        private readonly string _layoutXmlFilename;
        /// <summary>
        /// Stays null until the first Update Report click loads it, then stays cached for the
        /// form's lifetime, so later clicks only change grid filters and never query again.
        /// </summary>
        private DataView _dvBinders = null;

        /// <summary>
        /// Grid view taken from Selection when Delete Binders is clicked and handed to
        /// WarningMessage.
        /// </summary>
        private GridView _gvBinders;
        public GridView GvBinders
        {
            get {  return _gvBinders; }
            set {  _gvBinders = value; }
        }

        /// <summary>
        /// Check-mark selection handed to WarningMessage together with GvBinders, so that dialog
        /// can see which rows are checked.
        /// </summary>
        private GridCheckMarksSelection _gvSelection;
        public GridCheckMarksSelection GvSelection
        {
            get { return _gvSelection; }
            set { _gvSelection = value; }
        }

        /// <summary>
        /// Raised at the start of btnUpdateReport_Click and lowered in its finally block, whether
        /// or not the update throws.
        /// </summary>
        private bool _ignoreColumnFilterChangeEvents = false;
        private bool IgnoreColumnFilterChangeEvents
        {
            get { return _ignoreColumnFilterChangeEvents; }
            set { _ignoreColumnFilterChangeEvents = value; }
        }

        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPeriodEndDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientId;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDueDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBinderType;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLeadPartner;
        private System.Windows.Forms.CheckBox chkbxEmptyClientFolder;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBinderStatus;
        private System.Windows.Forms.Button btnDeleteBinders;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRetentionPeriodEndDate;
        private System.Windows.Forms.DateTimePicker dtpStartDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientName;
        private System.Windows.Forms.GroupBox grpReportFilters;
        private System.Windows.Forms.Label lblInclude;
        private System.Windows.Forms.ComboBox cmbBinderTypes;
        private System.Windows.Forms.Label lblDateRange;
        private System.Windows.Forms.ComboBox cmbDateRange;
        private System.Windows.Forms.Label lblStartDate;
        private System.Windows.Forms.Label lblEndDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFinalizedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnYearEndDate;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnExportExcel;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDocCompletionDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBinderId;
        private System.Windows.Forms.Button btnUpdateReport;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBinderName;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCfrName;
        private DevExpress.XtraGrid.GridControl grdBinderInfo;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblUnselected;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblSelected;
        private System.Windows.Forms.Label lblTotalBinderCaption;
        private System.Windows.Forms.Label lblTotalBinders;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCreatedDate;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnCfrGuid;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnClientGuid;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBinderGuid;
        private System.Windows.Forms.SaveFileDialog sfgExport;
        private System.Windows.Forms.Label lblDateFilterString;
        private System.Windows.Forms.Label lblStatusFilterString;
        private System.Windows.Forms.DateTimePicker dtpEndDate;
        private System.Windows.Forms.RichTextBox rtbHeader;

        #region Microsoft generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, and the components it owns such as imageList1, only
            // on explicit disposal; a finalizer call goes straight to the base.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout: every grid column is read-only, and gridView1 uses check-box row
        /// multi-select with grouping, column menus and the filter panel turned off. Delete Binders
        /// and Export start disabled until a report is loaded and rows are checked. This method
        /// wires the Click, CloseUp, Paint, ColumnFilterChanged, key, Load and FormClosing
        /// handlers; the ValueChanged and date-combo handlers are attached later, in Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeleteBinders));
            this.gridColumnPeriodEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClientId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDueDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBinderType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLeadPartner = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkbxEmptyClientFolder = new System.Windows.Forms.CheckBox();
            this.gridColumnBinderStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnDeleteBinders = new System.Windows.Forms.Button();
            this.gridColumnRetentionPeriodEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.dtpStartDate = new System.Windows.Forms.DateTimePicker();
            this.gridColumnClientName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grpReportFilters = new System.Windows.Forms.GroupBox();
            this.dtpEndDate = new System.Windows.Forms.DateTimePicker();
            this.lblDateFilterString = new System.Windows.Forms.Label();
            this.lblStatusFilterString = new System.Windows.Forms.Label();
            this.lblInclude = new System.Windows.Forms.Label();
            this.cmbBinderTypes = new System.Windows.Forms.ComboBox();
            this.lblDateRange = new System.Windows.Forms.Label();
            this.cmbDateRange = new System.Windows.Forms.ComboBox();
            this.lblStartDate = new System.Windows.Forms.Label();
            this.lblEndDate = new System.Windows.Forms.Label();
            this.gridColumnFinalizedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnYearEndDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnExportExcel = new System.Windows.Forms.Button();
            this.gridColumnDocCompletionDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBinderId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.btnUpdateReport = new System.Windows.Forms.Button();
            this.gridColumnBinderName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnCfrName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCreatedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnCfrGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnClientGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBinderGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdBinderInfo = new DevExpress.XtraGrid.GridControl();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.lblUnselected = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lblSelected = new System.Windows.Forms.Label();
            this.lblTotalBinderCaption = new System.Windows.Forms.Label();
            this.lblTotalBinders = new System.Windows.Forms.Label();
            this.sfgExport = new System.Windows.Forms.SaveFileDialog();
            this.rtbHeader = new System.Windows.Forms.RichTextBox();
            this.grpReportFilters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdBinderInfo)).BeginInit();
            this.SuspendLayout();
            // 
            // gridColumnPeriodEndDate
            // 
            this.gridColumnPeriodEndDate.Caption = "Period End";
            this.gridColumnPeriodEndDate.DisplayFormat.FormatString = "d";
            this.gridColumnPeriodEndDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnPeriodEndDate.FieldName = "PeriodEndDate";
            this.gridColumnPeriodEndDate.Name = "gridColumnPeriodEndDate";
            this.gridColumnPeriodEndDate.OptionsColumn.AllowEdit = false;
            this.gridColumnPeriodEndDate.Visible = true;
            this.gridColumnPeriodEndDate.VisibleIndex = 5;
            this.gridColumnPeriodEndDate.Width = 100;
            // 
            // gridColumnClientId
            // 
            this.gridColumnClientId.Caption = "Client ID";
            this.gridColumnClientId.FieldName = "ClientID";
            this.gridColumnClientId.Name = "gridColumnClientId";
            this.gridColumnClientId.OptionsColumn.AllowEdit = false;
            this.gridColumnClientId.Visible = true;
            this.gridColumnClientId.VisibleIndex = 2;
            this.gridColumnClientId.Width = 66;
            // 
            // gridColumnDueDate
            // 
            this.gridColumnDueDate.Caption = "Due Date";
            this.gridColumnDueDate.DisplayFormat.FormatString = "d";
            this.gridColumnDueDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnDueDate.FieldName = "DueDate";
            this.gridColumnDueDate.Name = "gridColumnDueDate";
            this.gridColumnDueDate.OptionsColumn.AllowEdit = false;
            this.gridColumnDueDate.Visible = true;
            this.gridColumnDueDate.VisibleIndex = 10;
            this.gridColumnDueDate.Width = 90;
            // 
            // gridColumnBinderType
            // 
            this.gridColumnBinderType.Caption = "Binder Type";
            this.gridColumnBinderType.FieldName = "BinderTypeDesc";
            this.gridColumnBinderType.Name = "gridColumnBinderType";
            this.gridColumnBinderType.OptionsColumn.AllowEdit = false;
            this.gridColumnBinderType.Visible = true;
            this.gridColumnBinderType.VisibleIndex = 7;
            // 
            // gridColumnLeadPartner
            // 
            this.gridColumnLeadPartner.Caption = "Lead Partner";
            this.gridColumnLeadPartner.FieldName = "leadpartner";
            this.gridColumnLeadPartner.Name = "gridColumnLeadPartner";
            this.gridColumnLeadPartner.OptionsColumn.AllowEdit = false;
            this.gridColumnLeadPartner.Visible = true;
            this.gridColumnLeadPartner.VisibleIndex = 8;
            this.gridColumnLeadPartner.Width = 81;
            // 
            // chkbxEmptyClientFolder
            // 
            this.chkbxEmptyClientFolder.AutoSize = true;
            this.chkbxEmptyClientFolder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.chkbxEmptyClientFolder.Location = new System.Drawing.Point(12, 169);
            this.chkbxEmptyClientFolder.Name = "chkbxEmptyClientFolder";
            this.chkbxEmptyClientFolder.Size = new System.Drawing.Size(324, 17);
            this.chkbxEmptyClientFolder.TabIndex = 10;
            this.chkbxEmptyClientFolder.Text = "Delete client folders that are empt&y as a result of binder deletion";
            this.chkbxEmptyClientFolder.UseVisualStyleBackColor = true;
            // 
            // gridColumnBinderStatus
            // 
            this.gridColumnBinderStatus.Caption = "Binder Status";
            this.gridColumnBinderStatus.FieldName = "BinderStatus";
            this.gridColumnBinderStatus.Name = "gridColumnBinderStatus";
            this.gridColumnBinderStatus.OptionsColumn.AllowEdit = false;
            this.gridColumnBinderStatus.Visible = true;
            this.gridColumnBinderStatus.VisibleIndex = 6;
            this.gridColumnBinderStatus.Width = 80;
            // 
            // btnDeleteBinders
            // 
            this.btnDeleteBinders.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeleteBinders.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnDeleteBinders.Enabled = false;
            this.btnDeleteBinders.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnDeleteBinders.Location = new System.Drawing.Point(457, 416);
            this.btnDeleteBinders.Name = "btnDeleteBinders";
            this.btnDeleteBinders.Size = new System.Drawing.Size(98, 23);
            this.btnDeleteBinders.TabIndex = 12;
            this.btnDeleteBinders.Text = "Delete Binder&s";
            this.btnDeleteBinders.Click += new System.EventHandler(this.btnDeleteBinders_Click);
            // 
            // gridColumnRetentionPeriodEndDate
            // 
            this.gridColumnRetentionPeriodEndDate.Caption = "Retention Period Date";
            this.gridColumnRetentionPeriodEndDate.DisplayFormat.FormatString = "d";
            this.gridColumnRetentionPeriodEndDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnRetentionPeriodEndDate.FieldName = "RetentionPeriodEnd";
            this.gridColumnRetentionPeriodEndDate.Name = "gridColumnRetentionPeriodEndDate";
            this.gridColumnRetentionPeriodEndDate.OptionsColumn.AllowEdit = false;
            this.gridColumnRetentionPeriodEndDate.Visible = true;
            this.gridColumnRetentionPeriodEndDate.VisibleIndex = 12;
            this.gridColumnRetentionPeriodEndDate.Width = 110;
            // 
            // dtpStartDate
            // 
            this.dtpStartDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpStartDate.Location = new System.Drawing.Point(271, 65);
            this.dtpStartDate.Name = "dtpStartDate";
            this.dtpStartDate.Size = new System.Drawing.Size(93, 20);
            this.dtpStartDate.TabIndex = 5;
            this.dtpStartDate.Tag = "";
            this.dtpStartDate.CloseUp += new System.EventHandler(this.dtpStartDate_CloseUp);
            // 
            // gridColumnClientName
            // 
            this.gridColumnClientName.Caption = "Client Name";
            this.gridColumnClientName.FieldName = "ClientName";
            this.gridColumnClientName.Name = "gridColumnClientName";
            this.gridColumnClientName.OptionsColumn.AllowEdit = false;
            this.gridColumnClientName.Visible = true;
            this.gridColumnClientName.VisibleIndex = 1;
            // 
            // grpReportFilters
            // 
            this.grpReportFilters.Controls.Add(this.dtpEndDate);
            this.grpReportFilters.Controls.Add(this.lblDateFilterString);
            this.grpReportFilters.Controls.Add(this.lblStatusFilterString);
            this.grpReportFilters.Controls.Add(this.lblInclude);
            this.grpReportFilters.Controls.Add(this.cmbBinderTypes);
            this.grpReportFilters.Controls.Add(this.lblDateRange);
            this.grpReportFilters.Controls.Add(this.cmbDateRange);
            this.grpReportFilters.Controls.Add(this.lblStartDate);
            this.grpReportFilters.Controls.Add(this.dtpStartDate);
            this.grpReportFilters.Controls.Add(this.lblEndDate);
            this.grpReportFilters.Location = new System.Drawing.Point(8, 57);
            this.grpReportFilters.Name = "grpReportFilters";
            this.grpReportFilters.Size = new System.Drawing.Size(496, 102);
            this.grpReportFilters.TabIndex = 24;
            this.grpReportFilters.TabStop = false;
            this.grpReportFilters.Text = "Report Filters";
            // 
            // dtpEndDate
            // 
            this.dtpEndDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpEndDate.Location = new System.Drawing.Point(393, 65);
            this.dtpEndDate.Name = "dtpEndDate";
            this.dtpEndDate.Size = new System.Drawing.Size(93, 20);
            this.dtpEndDate.TabIndex = 7;
            this.dtpEndDate.CloseUp += new System.EventHandler(this.dtpEndDate_CloseUp);
            // 
            // lblDateFilterString
            // 
            this.lblDateFilterString.AutoSize = true;
            this.lblDateFilterString.Location = new System.Drawing.Point(309, 87);
            this.lblDateFilterString.Name = "lblDateFilterString";
            this.lblDateFilterString.Size = new System.Drawing.Size(178, 13);
            this.lblDateFilterString.TabIndex = 14;
            this.lblDateFilterString.Text = "* Filtering is in effect through the grid";
            this.lblDateFilterString.Visible = false;
            // 
            // lblStatusFilterString
            // 
            this.lblStatusFilterString.AutoSize = true;
            this.lblStatusFilterString.Location = new System.Drawing.Point(6, 86);
            this.lblStatusFilterString.Name = "lblStatusFilterString";
            this.lblStatusFilterString.Size = new System.Drawing.Size(45, 13);
            this.lblStatusFilterString.TabIndex = 13;
            this.lblStatusFilterString.Text = "* Filter : ";
            this.lblStatusFilterString.Visible = false;
            // 
            // lblInclude
            // 
            this.lblInclude.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblInclude.Location = new System.Drawing.Point(6, 31);
            this.lblInclude.Name = "lblInclude";
            this.lblInclude.Size = new System.Drawing.Size(48, 18);
            this.lblInclude.TabIndex = 0;
            this.lblInclude.Text = "&Include:";
            // 
            // cmbBinderTypes
            // 
            this.cmbBinderTypes.DisplayMember = "Items";
            this.cmbBinderTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBinderTypes.Location = new System.Drawing.Point(54, 30);
            this.cmbBinderTypes.MaxLength = 25;
            this.cmbBinderTypes.Name = "cmbBinderTypes";
            this.cmbBinderTypes.Size = new System.Drawing.Size(178, 21);
            this.cmbBinderTypes.TabIndex = 1;
            this.cmbBinderTypes.ValueMember = "Items";
            // 
            // lblDateRange
            // 
            this.lblDateRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblDateRange.Location = new System.Drawing.Point(237, 33);
            this.lblDateRange.Name = "lblDateRange";
            this.lblDateRange.Size = new System.Drawing.Size(68, 16);
            this.lblDateRange.TabIndex = 2;
            this.lblDateRange.Text = "&Date range:";
            // 
            // cmbDateRange
            // 
            this.cmbDateRange.DisplayMember = "Items";
            this.cmbDateRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDateRange.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.cmbDateRange.Items.AddRange(new object[] {
            "No Date Range",
            "Year End",
            "Period End",
            "Document Completion Date",
            "Retention Period",
            "Due Date",
            "Finalized",
            "Created"});
            this.cmbDateRange.Location = new System.Drawing.Point(326, 29);
            this.cmbDateRange.MaxLength = 25;
            this.cmbDateRange.Name = "cmbDateRange";
            this.cmbDateRange.Size = new System.Drawing.Size(160, 21);
            this.cmbDateRange.TabIndex = 3;
            this.cmbDateRange.ValueMember = "Items";
            // 
            // lblStartDate
            // 
            this.lblStartDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblStartDate.Location = new System.Drawing.Point(237, 67);
            this.lblStartDate.Name = "lblStartDate";
            this.lblStartDate.Size = new System.Drawing.Size(30, 16);
            this.lblStartDate.TabIndex = 4;
            this.lblStartDate.Text = "&Start:";
            // 
            // lblEndDate
            // 
            this.lblEndDate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblEndDate.Location = new System.Drawing.Point(365, 67);
            this.lblEndDate.Name = "lblEndDate";
            this.lblEndDate.Size = new System.Drawing.Size(32, 16);
            this.lblEndDate.TabIndex = 6;
            this.lblEndDate.Text = "&End:";
            // 
            // gridColumnFinalizedDate
            // 
            this.gridColumnFinalizedDate.Caption = "Finalized";
            this.gridColumnFinalizedDate.DisplayFormat.FormatString = "d";
            this.gridColumnFinalizedDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnFinalizedDate.FieldName = "DateFinalized";
            this.gridColumnFinalizedDate.Name = "gridColumnFinalizedDate";
            this.gridColumnFinalizedDate.OptionsColumn.AllowEdit = false;
            this.gridColumnFinalizedDate.Visible = true;
            this.gridColumnFinalizedDate.VisibleIndex = 13;
            this.gridColumnFinalizedDate.Width = 90;
            // 
            // gridColumnYearEndDate
            // 
            this.gridColumnYearEndDate.Caption = "Year End";
            this.gridColumnYearEndDate.DisplayFormat.FormatString = "d";
            this.gridColumnYearEndDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnYearEndDate.FieldName = "YearEndDate";
            this.gridColumnYearEndDate.Name = "gridColumnYearEndDate";
            this.gridColumnYearEndDate.OptionsColumn.AllowEdit = false;
            this.gridColumnYearEndDate.Visible = true;
            this.gridColumnYearEndDate.VisibleIndex = 9;
            this.gridColumnYearEndDate.Width = 110;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnClose.Location = new System.Drawing.Point(571, 416);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(68, 23);
            this.btnClose.TabIndex = 13;
            this.btnClose.Text = "&Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // btnExportExcel
            // 
            this.btnExportExcel.Enabled = false;
            this.btnExportExcel.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnExportExcel.Location = new System.Drawing.Point(528, 111);
            this.btnExportExcel.Name = "btnExportExcel";
            this.btnExportExcel.Size = new System.Drawing.Size(120, 23);
            this.btnExportExcel.TabIndex = 9;
            this.btnExportExcel.Text = "E&xport";
            this.btnExportExcel.Click += new System.EventHandler(this.btnExportExcel_Click);
            // 
            // gridColumnDocCompletionDate
            // 
            this.gridColumnDocCompletionDate.Caption = "Doc Completion Date";
            this.gridColumnDocCompletionDate.DisplayFormat.FormatString = "d";
            this.gridColumnDocCompletionDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnDocCompletionDate.FieldName = "DCD";
            this.gridColumnDocCompletionDate.Name = "gridColumnDocCompletionDate";
            this.gridColumnDocCompletionDate.OptionsColumn.AllowEdit = false;
            this.gridColumnDocCompletionDate.Visible = true;
            this.gridColumnDocCompletionDate.VisibleIndex = 11;
            this.gridColumnDocCompletionDate.Width = 110;
            // 
            // gridColumnBinderId
            // 
            this.gridColumnBinderId.Caption = "Binder ID";
            this.gridColumnBinderId.FieldName = "BinderIndex";
            this.gridColumnBinderId.Name = "gridColumnBinderId";
            this.gridColumnBinderId.OptionsColumn.AllowEdit = false;
            this.gridColumnBinderId.Visible = true;
            this.gridColumnBinderId.VisibleIndex = 4;
            this.gridColumnBinderId.Width = 76;
            // 
            // btnUpdateReport
            // 
            this.btnUpdateReport.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.btnUpdateReport.Location = new System.Drawing.Point(528, 81);
            this.btnUpdateReport.Name = "btnUpdateReport";
            this.btnUpdateReport.Size = new System.Drawing.Size(121, 23);
            this.btnUpdateReport.TabIndex = 8;
            this.btnUpdateReport.Text = "&Update Report";
            this.btnUpdateReport.Click += new System.EventHandler(this.btnUpdateReport_Click);
            // 
            // gridColumnBinderName
            // 
            this.gridColumnBinderName.Caption = "Binder Name";
            this.gridColumnBinderName.FieldName = "BinderName";
            this.gridColumnBinderName.Name = "gridColumnBinderName";
            this.gridColumnBinderName.OptionsColumn.AllowEdit = false;
            this.gridColumnBinderName.Visible = true;
            this.gridColumnBinderName.VisibleIndex = 3;
            this.gridColumnBinderName.Width = 79;
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnCfrName,
            this.gridColumnClientName,
            this.gridColumnClientId,
            this.gridColumnBinderName,
            this.gridColumnBinderId,
            this.gridColumnPeriodEndDate,
            this.gridColumnBinderStatus,
            this.gridColumnBinderType,
            this.gridColumnLeadPartner,
            this.gridColumnYearEndDate,
            this.gridColumnDueDate,
            this.gridColumnDocCompletionDate,
            this.gridColumnRetentionPeriodEndDate,
            this.gridColumnFinalizedDate,
            this.gridColumnCreatedDate,
            this.gridColumnCfrGuid,
            this.gridColumnClientGuid,
            this.gridColumnBinderGuid});
            this.gridView1.GridControl = this.grdBinderInfo;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsLayout.StoreDataSettings = false;
            this.gridView1.OptionsLayout.StoreVisualOptions = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.CheckBoxSelectorColumnWidth = 25;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.ColumnFilterChanged += new System.EventHandler(this.gridView1_ColumnFilterChanged);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            this.gridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
            // 
            // gridColumnCfrName
            // 
            this.gridColumnCfrName.Caption = "CFR";
            this.gridColumnCfrName.FieldName = "CFRName";
            this.gridColumnCfrName.MinWidth = 40;
            this.gridColumnCfrName.Name = "gridColumnCfrName";
            this.gridColumnCfrName.OptionsColumn.AllowEdit = false;
            this.gridColumnCfrName.Visible = true;
            this.gridColumnCfrName.VisibleIndex = 0;
            this.gridColumnCfrName.Width = 64;
            // 
            // gridColumnCreatedDate
            // 
            this.gridColumnCreatedDate.Caption = "Created";
            this.gridColumnCreatedDate.DisplayFormat.FormatString = "d";
            this.gridColumnCreatedDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.gridColumnCreatedDate.FieldName = "Created";
            this.gridColumnCreatedDate.Name = "gridColumnCreatedDate";
            this.gridColumnCreatedDate.OptionsColumn.AllowEdit = false;
            this.gridColumnCreatedDate.Visible = true;
            this.gridColumnCreatedDate.VisibleIndex = 14;
            // 
            // gridColumnCfrGuid
            // 
            this.gridColumnCfrGuid.Caption = "CFR GUID";
            this.gridColumnCfrGuid.FieldName = "CFR_GUID";
            this.gridColumnCfrGuid.Name = "gridColumnCfrGuid";
            this.gridColumnCfrGuid.OptionsColumn.AllowEdit = false;
            this.gridColumnCfrGuid.Visible = true;
            this.gridColumnCfrGuid.VisibleIndex = 15;
            // 
            // gridColumnClientGuid
            // 
            this.gridColumnClientGuid.Caption = "Client GUID";
            this.gridColumnClientGuid.FieldName = "Client_GUID";
            this.gridColumnClientGuid.Name = "gridColumnClientGuid";
            this.gridColumnClientGuid.OptionsColumn.AllowEdit = false;
            this.gridColumnClientGuid.Visible = true;
            this.gridColumnClientGuid.VisibleIndex = 16;
            // 
            // gridColumnBinderGuid
            // 
            this.gridColumnBinderGuid.Caption = "Binder GUID";
            this.gridColumnBinderGuid.FieldName = "Binder_GUID";
            this.gridColumnBinderGuid.Name = "gridColumnBinderGuid";
            this.gridColumnBinderGuid.OptionsColumn.AllowEdit = false;
            this.gridColumnBinderGuid.Visible = true;
            this.gridColumnBinderGuid.VisibleIndex = 17;
            // 
            // grdBinderInfo
            // 
            this.grdBinderInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grdBinderInfo.Location = new System.Drawing.Point(12, 213);
            this.grdBinderInfo.MainView = this.gridView1;
            this.grdBinderInfo.Name = "grdBinderInfo";
            this.grdBinderInfo.Size = new System.Drawing.Size(627, 179);
            this.grdBinderInfo.TabIndex = 11;
            this.grdBinderInfo.TabStop = false;
            this.grdBinderInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdBinderInfo.Paint += new System.Windows.Forms.PaintEventHandler(this.grdBinderInfo_Paint);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "DCD_approaching_enabled.bmp");
            this.imageList1.Images.SetKeyName(1, "DCD_approaching_CE_rights_enabled.bmp");
            this.imageList1.Images.SetKeyName(2, "DCD_approaching_binder_in_progress.bmp");
            this.imageList1.Images.SetKeyName(3, "DCD_past_due_enabled.bmp");
            this.imageList1.Images.SetKeyName(4, "DCD_past_due_CE_rights_enabled.bmp");
            this.imageList1.Images.SetKeyName(5, "DCD_past_due_binder_in_progress.bmp");
            this.imageList1.Images.SetKeyName(6, "binder_in_progress.bmp");
            this.imageList1.Images.SetKeyName(7, "binder_check_out_enabled.bmp");
            this.imageList1.Images.SetKeyName(8, "binder_finalized.bmp");
            this.imageList1.Images.SetKeyName(9, "binder_archived.bmp");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label3.Location = new System.Drawing.Point(103, 196);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 37;
            this.label3.Text = "Unselected:";
            // 
            // lblUnselected
            // 
            this.lblUnselected.AutoSize = true;
            this.lblUnselected.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblUnselected.Location = new System.Drawing.Point(166, 196);
            this.lblUnselected.Name = "lblUnselected";
            this.lblUnselected.Size = new System.Drawing.Size(13, 13);
            this.lblUnselected.TabIndex = 38;
            this.lblUnselected.Text = "0";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.label1.Location = new System.Drawing.Point(10, 196);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 35;
            this.label1.Text = "Selected:";
            // 
            // lblSelected
            // 
            this.lblSelected.AutoSize = true;
            this.lblSelected.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblSelected.Location = new System.Drawing.Point(61, 196);
            this.lblSelected.Name = "lblSelected";
            this.lblSelected.Size = new System.Drawing.Size(13, 13);
            this.lblSelected.TabIndex = 36;
            this.lblSelected.Text = "0";
            // 
            // lblTotalBinderCaption
            // 
            this.lblTotalBinderCaption.AutoSize = true;
            this.lblTotalBinderCaption.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTotalBinderCaption.Location = new System.Drawing.Point(221, 196);
            this.lblTotalBinderCaption.Name = "lblTotalBinderCaption";
            this.lblTotalBinderCaption.Size = new System.Drawing.Size(71, 13);
            this.lblTotalBinderCaption.TabIndex = 33;
            this.lblTotalBinderCaption.Text = "Total binders:";
            // 
            // lblTotalBinders
            // 
            this.lblTotalBinders.AutoSize = true;
            this.lblTotalBinders.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.lblTotalBinders.Location = new System.Drawing.Point(291, 196);
            this.lblTotalBinders.Name = "lblTotalBinders";
            this.lblTotalBinders.Size = new System.Drawing.Size(13, 13);
            this.lblTotalBinders.TabIndex = 34;
            this.lblTotalBinders.Text = "0";
            // 
            // rtbHeader
            // 
            this.rtbHeader.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.rtbHeader.BackColor = System.Drawing.SystemColors.Control;
            this.rtbHeader.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbHeader.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.rtbHeader.Location = new System.Drawing.Point(8, 6);
            this.rtbHeader.Name = "rtbHeader";
            this.rtbHeader.ReadOnly = true;
            this.rtbHeader.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.rtbHeader.ShortcutsEnabled = false;
            this.rtbHeader.Size = new System.Drawing.Size(496, 49);
            this.rtbHeader.TabIndex = 39;
            this.rtbHeader.TabStop = false;
            this.rtbHeader.Text = "";
            // 
            // DeleteBinders
            // 
            this.AcceptButton = this.btnUpdateReport;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(656, 450);
            this.Controls.Add(this.rtbHeader);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblUnselected);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblSelected);
            this.Controls.Add(this.lblTotalBinderCaption);
            this.Controls.Add(this.lblTotalBinders);
            this.Controls.Add(this.chkbxEmptyClientFolder);
            this.Controls.Add(this.btnDeleteBinders);
            this.Controls.Add(this.grpReportFilters);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnExportExcel);
            this.Controls.Add(this.btnUpdateReport);
            this.Controls.Add(this.grdBinderInfo);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DeleteBinders";
            this.Text = "Delete Binders Utility";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DeleteBinders_FormClosing);
            this.Load += new System.EventHandler(this.DeleteBinders_Load);
            this.grpReportFilters.ResumeLayout(false);
            this.grpReportFilters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdBinderInfo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Initialization
        /// <summary>
        /// Initializes the necessary UI objects.
        /// </summary>
        public DeleteBinders()
        {
            _layoutXmlFilename = "QuaneDorLayout.xml";

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Created in DeleteBinders_Load over gridView1. The Paint and ColumnFilterChanged handlers
        /// read it, so they rely on Load having run first. The private setter lets other classes
        /// only read it.
        /// </summary>
        internal GridCheckMarksSelection Selection { get; private set; }

        /// <summary>
        /// Runs once when the form first loads. One try block covers the whole setup, so a failing
        /// step skips everything after it, though the form still opens.
        /// </summary>
        private void DeleteBinders_Load(object sender, EventArgs e)
        {
            try
            {
                using (FunctionTimer fnt = new FunctionTimer())
                {
                    BinderOperations binderOps = new BinderOperations();

                    binderOps.GetDistinctBinderStatuses();

                    // begin handle ReportCriteria - Binder Status
                    cmbBinderTypes.Items.Add("All binders");
                    // The four entries go in this order because btnUpdateReport_Click maps
                    // SelectedIndex 0 to 3 onto no status filter, finalized only, archived only,
                    // and archived or finalized.
                    cmbBinderTypes.Items.Add(String.Format("Only {0} binders", BinderOperations.FinalizedString));
                    cmbBinderTypes.Items.Add(String.Format("Only {0} binders", BinderOperations.ArchivedString));
                    cmbBinderTypes.Items.Add(String.Format("Only {0} and {1} binders", BinderOperations.ArchivedString, BinderOperations.FinalizedString));
                    // end handle ReportCriteria - Binder Status

                    GetSavedGridLayout();

                    // ParseLine inserts at the caret, so this runs once, while rtbHeader is still
                    // empty.
                    GetMainHeaderMessage();

                    // Must exist before the grid paints, because grdBinderInfo_Paint reads
                    // Selection.SelectedCount.
                    Selection = new GridCheckMarksSelection(gridView1);

                    // set initial date values
                    dtpStartDate.CustomFormat = " ";
                    // A single-space CustomFormat shows the picker blank. ValidateDates and
                    // DateTimePicker_ValueChanged treat that format as meaning no date has been
                    // chosen yet.
                    dtpEndDate.CustomFormat = " ";

                    // set initial binder type
                    cmbBinderTypes.SelectedIndex = 0;

                    // set initial Date range and common controls
                    cmbDateRange.SelectedIndex = -1;
                    // With SelectedIndex -1 no range is chosen and ValidateDates returns false, so
                    // Update Report stays disabled until the user picks a range.
                    btnUpdateReport.Enabled = false;
                    dtpStartDate.Enabled = false;
                    dtpEndDate.Enabled = false;

                    // register events
                    this.dtpStartDate.ValueChanged += new EventHandler(DateTimePicker_ValueChanged);

                    // These handlers are attached only after the initial formats and indexes are
                    // set, so the setup above does not run DateTimePicker_ValueChanged or
                    // cmbDateRange_SelectedIndexChanged.
                    this.dtpEndDate.ValueChanged += new EventHandler(DateTimePicker_ValueChanged);
                    this.cmbDateRange.SelectedIndexChanged += new EventHandler(cmbDateRange_SelectedIndexChanged);

                    // Server name is retrieved dynamically from the registry
                    string cxname = System.Environment.MachineName;
                    // The SQL host comes from the SqlCxnName value under this HKLM key. If the key
                    // or the value is missing, the machine name assigned just above is kept.
                    string keyvalName = @"Software\SelvarenEngagement30\Admin\";
                    using (RegistryKey pfastreg = Registry.LocalMachine.OpenSubKey(keyvalName))
                    {
                        if (pfastreg != null)
                        {
                            object cxnameObj = pfastreg.GetValue("SqlCxnName");
                            if (cxnameObj != null) cxname = cxnameObj.ToString();
                        }
                    }

                    string pfastDatabase = "CentralAdmin";
                    // Connects to the named instance on that host and opens the CentralAdmin
                    // catalog, with a password that DBPasswordManager returns for the host. A
                    // failure here is traced by the catch below and the title stays as designed.
                    SqlConnection cn = new SqlConnection(@"Data Source=" + cxname + @"\PROFXENGAGEMENT;Initial Catalog=" + pfastDatabase + ";User Id=se;Password=" + DBPasswordManager.GetPassword(cxname));
                    cn.Open();

                    // COALESCE turns a null ServerName into an empty string. If no row has
                    // localflag 1, ExecuteScalar returns null and the title ends with nothing
                    // after the colon.
                    SqlCommand command = new SqlCommand("select COALESCE(ServerName,'') from CFRServer WHERE localflag = 1", cn);
                    string cfrServerName = (string)command.ExecuteScalar();

                    this.Text = string.Format("{0}: {1}", "Delete Binders Utility", cfrServerName);

                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Restores the layout that DeleteBinders_FormClosing saved. A missing file leaves the
        /// designer layout in place, and a read error is traced and ignored.
        /// </summary>
        private void GetSavedGridLayout()
        {
            using (FunctionTimer fnt = new FunctionTimer())
            {
                try
                {
                    if(File.Exists(Path.Combine(Program.OutputPath, _layoutXmlFilename)))
                    {
                        gridView1.RestoreLayoutFromXml(Path.Combine(Program.OutputPath, _layoutXmlFilename));
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Builds the instruction paragraph with newline placeholders, splits it into lines and
        /// sends each non-empty line to ParseLine, which appends it to rtbHeader.
        /// </summary>
        private void GetMainHeaderMessage()
        {
            try
            {
                string rtfHeaderMessage = String.Format(
                    @"Select the combination of report filters criteria and click Update Report to display a list of binders.{0}Your list can be further filtered using the report column headers. Use the checkboxes to select the{0}binders to delete and click Delete Binders to begin the deletion process.{0}",
                    "\n" );

                // The message ends with a newline, so the last piece of the split is empty and is
                // skipped below, leaving three lines for ParseLine.
                Regex regex = new Regex("\\n");
                string[] strTempLines = regex.Split(rtfHeaderMessage);

                foreach (string line in strTempLines)
                {
                    if (line == "") continue;
                    ParseLine(line);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Appends one header line to rtbHeader token by token and sets the font per token.
        /// </summary>
        private void ParseLine(string line)
        {
            try
            {
                float fontSize = 8.25f;

                // The pattern is a capture group, so Regex.Split keeps the spaces and punctuation
                // as tokens of their own and the line is rebuilt exactly. Example: "click Update
                // Report" becomes click, space, Update, space, Report.
                Regex regex = new Regex(@"([ \t{}():;])");
                string[] strTempLines = regex.Split(line);

                foreach (string s in strTempLines)
                {

                    // The font is reset to regular before each token so that bold does not carry
                    // over from the previous token.
                    this.rtbHeader.SelectionFont = new Font("Microsoft Sans Serif", fontSize, FontStyle.Regular);

                    string[] suffixes = { "Update", "Report", "Binders", "Delete" };

                    foreach (string eachSuffix in suffixes)
                    {
                        // The match is exact and case-sensitive: "Report" in "Update Report" turns
                        // bold, while "report" in "report filters" and the lowercase "binders"
                        // stay regular.
                        if (eachSuffix == s)
                        {

                            this.rtbHeader.SelectionFont = new Font("Microsoft Sans Serif", fontSize, FontStyle.Bold);
                            break;
                        }
                    }
                    // With no selection, assigning SelectedText inserts at the caret using the
                    // current SelectionFont.
                    this.rtbHeader.SelectedText = s;
                }

                // Every line except the last sentence, matched by its exact text, gets a trailing
                // newline, so the box does not end on an empty line. Changing that sentence in
                // GetMainHeaderMessage means changing this string too.
                if (line != "" && line != "binders to delete and click Delete Binders to begin the deletion process.")
                {
                    this.rtbHeader.SelectedText = "\n";
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                using (FunctionTimer fnt = new FunctionTimer())
                {
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Index 0 (No Date Range) blanks and locks both pickers and allows an update without a
        /// date filter. Any other index unlocks the pickers. It only disables Update Report when
        /// the dates are invalid; re-enabling it is left to DateTimePicker_ValueChanged.
        /// </summary>
        private void cmbDateRange_SelectedIndexChanged(object sender, EventArgs e)
        {
            using (FunctionTimer fnt = new FunctionTimer(cmbDateRange.Text))
            {
                try
                {

                    if (cmbDateRange.SelectedIndex == 0)
                    {
                        dtpStartDate.Enabled = false;
                        dtpEndDate.Enabled = false;

                        dtpStartDate.CustomFormat = " ";
                        dtpEndDate.CustomFormat = " ";
                        dtpStartDate.Text = "";
                        dtpEndDate.Text = "";
                        btnUpdateReport.Enabled = true;
                    }
                    else
                    {
                        dtpStartDate.Enabled = true;
                        dtpEndDate.Enabled = true;


                        if (!ValidateDates())
                        {
                            btnUpdateReport.Enabled = false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Runs when either picker changes, marks that picker as filled, revalidates the pair and
        /// sets Update Report to match.
        /// </summary>
        private void DateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            if (sender is DateTimePicker)
            {
                using (FunctionTimer fnt = new FunctionTimer(((DateTimePicker)sender).Text))
                {
                    try
                    {
                        // Under No Date Range the picker stays blank. Otherwise the visible format
                        // marks this picker as chosen, and both must be marked before
                        // ValidateDates can pass.
                        if (cmbDateRange.SelectedIndex == 0)
                        {
                            ((DateTimePicker)sender).CustomFormat = " ";
                        }
                        else
                        {

                            ((DateTimePicker)sender).CustomFormat = "MM/dd/yyyy";
                        }


                        if (!ValidateDates())
                        {
                            // The error box appears only when both dates are chosen and out of
                            // order. While one picker is still blank, the button is simply
                            // disabled without a message.
                            if (dtpStartDate.CustomFormat != " " && dtpEndDate.CustomFormat != " ")
                            {
                                if (((DateTimePicker)sender).Equals(dtpStartDate))
                                {
                                    MessageBox.Show("The beginning date must be before the ending date.", "Delete Binders Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                                else
                                {
                                    MessageBox.Show("The ending date must be after the beginning date.", "Delete Binders Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                }
                            }

                            ((DateTimePicker)sender).Focus();
                            btnUpdateReport.Enabled = false;
                        }
                        else
                        {
                            btnUpdateReport.Enabled = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true for No Date Range, or for a chosen range where both pickers are filled and
        /// the start day is on or before the end day; the same day counts. Times are ignored
        /// through .Date. SelectedIndex -1, a blank picker, or an exception traced below all yield
        /// false.
        /// </summary>
        private bool ValidateDates()
        {
            using (FunctionTimer fnt = new FunctionTimer())
            {
                bool bValue = false;
                try
                {
                    if (cmbDateRange.SelectedIndex == 0)
                    {
                        bValue = true;
                    }
                    else if (cmbDateRange.SelectedIndex > 0 && dtpStartDate.CustomFormat != " " && dtpEndDate.CustomFormat != " ")
                    {
                        if (dtpStartDate.Value.Date <= dtpEndDate.Value.Date)
                        {
                            bValue = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return bValue;
            }
        }

        /// <summary>
        /// After the start calendar closes, the end picker cannot go earlier than the start. An end
        /// day already earlier is moved up to the start value.
        /// </summary>
        private void dtpStartDate_CloseUp(object sender, EventArgs e)
        {
            DateTime dt = dtpStartDate.Value;
            dtpEndDate.MinDate = dt;
            // Compares calendar days only. Example: start on the 10th and end on the 5th gives -1,
            // so the end becomes the 10th.
            if (DateTime.Compare(dtpEndDate.Value.Date, dtpStartDate.Value.Date) == -1)
            {
                dtpEndDate.Value = dt;
            }
        }

        /// <summary>
        /// Mirror of dtpStartDate_CloseUp: caps the start picker at the chosen end and pulls a
        /// later start back to it. Example: start on the 10th and end chosen on the 5th moves the
        /// start to the 5th.
        /// </summary>
        private void dtpEndDate_CloseUp(object sender, EventArgs e)
        {
            DateTime dt = dtpEndDate.Value;
            dtpStartDate.MaxDate = dt;
            if( DateTime.Compare(dtpStartDate.Value.Date, dtpEndDate.Value.Date) == 1)
            {
                dtpStartDate.Value = dt;
            }
        }

        /// <summary>
        /// Loads binders on first use, applies the status filter chosen in cmbBinderTypes and the
        /// date filter on the column chosen in cmbDateRange, then shows the visible row count.
        /// </summary>
        private void btnUpdateReport_Click(object sender, EventArgs e)
        {
            try
            {
                using (FunctionTimer fnt = new FunctionTimer())
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Clears checked rows first, because the visible row set is about to change.
                    gridView1.ClearSelection();
                    IgnoreColumnFilterChangeEvents = true;
                    if (!ValidateDates())
                    {
                        MessageBox.Show("The ending date must be after the beginning date.", "Delete Binders Utility", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btnUpdateReport.Enabled = false;

                        dtpEndDate.Focus();
                    }

                    if (_dvBinders == null)
                    {
                        BinderOperations binderOps = new BinderOperations();
                        string ServerInstanceName = Environment.MachineName;
                        // Uses the local machine name directly as the server; the SqlCxnName
                        // registry value read in Load is not used here.
                        _dvBinders = binderOps.GetBinders(ServerInstanceName, "CentralAdmin");
                        // if there are binders, enable export
                        if (_dvBinders.Count > 0)
                        {
                            // With zero rows the grid gets no data source and Export stays
                            // disabled. Because _dvBinders is no longer null, later clicks will
                            // not query again.
                            grdBinderInfo.DataSource = _dvBinders;
                            btnExportExcel.Enabled = true;
                        }
                    }


                    // If user selected 'no binder filtering', the view shows all the binders.
                    if (cmbBinderTypes.SelectedIndex == 0)
                    {
                        // For All binders the status filter is removed and the column is opened
                        // again to filtering from its header.
                        gridColumnBinderStatus.ClearFilter();
                        gridColumnBinderStatus.OptionsFilter.AllowFilter = true;
                    }
                    else
                    {
                        // only finalised
                        if (cmbBinderTypes.SelectedIndex == 1)
                        {
                            // Each branch replaces the BinderStatus column filter with an
                            // expression built from the status text in BinderOperations.
                            string fltStringCustom_Status = "([BinderStatus] = '" + BinderOperations.FinalizedString + "')";
                            gridColumnBinderStatus.FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, fltStringCustom_Status, null);

                        }
                        else if (cmbBinderTypes.SelectedIndex == 2)
                        {
                            string fltStringCustom_Archived = "([BinderStatus] = '" + BinderOperations.ArchivedString + "')";
                            gridColumnBinderStatus.FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, "Archived", fltStringCustom_Archived, "Archived");
                        }
                        else if (cmbBinderTypes.SelectedIndex == 3)
                        {
                            string fltStringCustom_Archived_Finalized = "([BinderStatus] = '" + BinderOperations.ArchivedString + "' or [BinderStatus] = '" + BinderOperations.FinalizedString + "')";
                            gridColumnBinderStatus.FilterInfo = new ColumnFilterInfo(ColumnFilterType.Value, null, fltStringCustom_Archived_Finalized, null);
                        }
                        // Locks the status column so the filter set by the combo cannot be changed
                        // from the grid header.
                        gridColumnBinderStatus.OptionsFilter.AllowFilter = false;
                    }

                    // Every locked date column is cleared and unlocked first, so only the column
                    // chosen below ends up with a date filter; otherwise a filter from an earlier
                    // range choice would stay.
                    AllowDateColumnFilter(gridColumnPeriodEndDate);
                    AllowDateColumnFilter(gridColumnYearEndDate);
                    AllowDateColumnFilter(gridColumnDueDate);
                    AllowDateColumnFilter(gridColumnDocCompletionDate);
                    AllowDateColumnFilter(gridColumnRetentionPeriodEndDate);
                    AllowDateColumnFilter(gridColumnFinalizedDate);
                    AllowDateColumnFilter(gridColumnCreatedDate);

                    // The index-to-field mapping follows the order of cmbDateRange.Items, and
                    // index 0 applies no date filter. Reordering those items requires changing
                    // these branches.
                    if (cmbDateRange.SelectedIndex == 1) // year end
                    {
                        FilterDateColumn("YearEndDate", gridColumnYearEndDate);
                    }
                    else if (cmbDateRange.SelectedIndex == 2) // period end
                    {
                        FilterDateColumn("PeriodEndDate", gridColumnPeriodEndDate);

                    }
                    else if (cmbDateRange.SelectedIndex == 3) //  doc completion date
                    {
                        FilterDateColumn("DCD", gridColumnDocCompletionDate);
                    }
                    else if (cmbDateRange.SelectedIndex == 4) // retention period
                    {
                        FilterDateColumn("RetentionPeriodEnd", gridColumnRetentionPeriodEndDate);
                    }
                    else if (cmbDateRange.SelectedIndex == 5) // due date
                    {
                        FilterDateColumn("DueDate", gridColumnDueDate);
                    }
                    else if (cmbDateRange.SelectedIndex == 6) // finalized
                    {
                        FilterDateColumn("DateFinalized", gridColumnFinalizedDate);
                    }
                    else if (cmbDateRange.SelectedIndex == 7) // created
                    {
                        FilterDateColumn("Created", gridColumnCreatedDate);
                    }
                    // Counts the rows still visible after the status and date filters.
                    lblTotalBinders.Text = grdBinderInfo.MainView.RowCount.ToString();

                    if (int.Parse(lblTotalBinders.Text) == 0)
                    {
                        MessageBox.Show("There are no binders that meet the criteria you specified.", "Delete Binders Utility", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        BinderOperations.SelectedRows = 0;
                    }

                    this.Cursor = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                System.Windows.Forms.MessageBox.Show(ex.Message, "Exception", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                // Lowered here so the flag is reset even when the update throws.
                IgnoreColumnFilterChangeEvents = false;
            }
        }

        /// <summary>
        /// Filters one column to the half-open span from the start day at midnight up to, but not
        /// including, midnight after the end day. Example: start S and end E give field &gt;= S
        /// 00:00 and field &lt; (E+1) 00:00, so a value at 18:30 on day E is kept.
        /// </summary>
        private void FilterDateColumn(string strField, DevExpress.XtraGrid.Columns.GridColumn gridColumn)
        {
            using (FunctionTimer fnt = new FunctionTimer())
            {
                GroupOperatorType gro = GroupOperatorType.And;
                CriteriaOperator[] operands = new CriteriaOperator[2];
                operands[0] = new BinaryOperator(strField, dtpStartDate.Value.Date, BinaryOperatorType.GreaterOrEqual);
                operands[1] = new BinaryOperator(strField, dtpEndDate.Value.Date.AddDays(1), BinaryOperatorType.Less);
                CriteriaOperator criteria = new GroupOperator(gro, operands);
                // The GroupOperator joins the two bounds with AND; its text, in parentheses,
                // becomes the column's filter string.
                string DateFilterString = "(" + ((object)criteria).ToString() + ")";

                gridColumn.FilterInfo = new ColumnFilterInfo(DateFilterString, null);

                // the filtering dates has to be from the OOTB dates-drop down
                // you can not filter it manually in grid
                gridColumn.OptionsFilter.AllowFilter = false;
            }
        }

        /// <summary>
        /// A locked column (AllowFilter false) is taken to hold a filter set by the combos, so it
        /// is cleared and unlocked. Columns the user filtered from the header keep their filters.
        /// </summary>
        private void AllowDateColumnFilter(GridColumn gridColumn)
        {
            try
            {
                // remove all previously set filters
                if (!gridColumn.OptionsFilter.AllowFilter)
                {
                    gridColumn.ClearFilter();
                    gridColumn.OptionsFilter.AllowFilter = true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        private void btnExportExcel_Click(object sender, EventArgs e)
        {
            try
            {
                using (FunctionTimer fnt = new FunctionTimer())
                {
                    sfgExport.Filter = "All files (*.*)|*.* | Excel Files (*.xls)|*.xls";
                    // FilterIndex counts from 1, so 2 preselects the Excel entry.
                    sfgExport.FilterIndex = 2;
                    sfgExport.RestoreDirectory = true;

                    if (sfgExport.ShowDialog() == DialogResult.OK)
                    {

                        // Exports all data
                        grdBinderInfo.MainView.ExportToXls(sfgExport.FileName);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies the selection and the report criteria into BinderOperations, then hands over to
        /// WarningMessage.
        /// </summary>
        private void btnDeleteBinders_Click(object sender, EventArgs e)
        {
            try
            {
                using (FunctionTimer fnt = new FunctionTimer())
                {
                    // Selection.View is the gridView1 passed to the GridCheckMarksSelection
                    // constructor in Load.
                    GvBinders = (DevExpress.XtraGrid.Views.Grid.GridView)Selection.View;
                    GvSelection = Selection;
                    BinderOperations.EmptyClients = chkbxEmptyClientFolder.Checked;
                    BinderOperations.BinderTypes = cmbBinderTypes.Text;
                    BinderOperations.DateRange = cmbDateRange.Text;

                    // The filter dates are stored as text for the later steps. With No Date Range
                    // both are set to a placeholder phrase instead.
                    if (cmbDateRange.SelectedIndex == 0)
                    {
                        BinderOperations.FilterStartDate = "Not applicable";
                        BinderOperations.FilterEndDate = "Not applicable";

                    }
                    else
                    {
                        BinderOperations.FilterStartDate = dtpStartDate.Value.Date.ToString();
                        BinderOperations.FilterEndDate = dtpEndDate.Value.Date.ToString();
                    }

                    // The form hides before WarningMessage opens modally; ShowDialog blocks here
                    // until that dialog closes.
                    this.Hide();
                    WarningMessage msgForm = new WarningMessage();
                    msgForm.GvBinders = GvBinders;
                    msgForm.GvSelection = GvSelection;
                    msgForm.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Runs after any column filter change, whether from the code above or from the grid
        /// header, and recounts the visible rows.
        /// </summary>
        private void gridView1_ColumnFilterChanged(object sender, EventArgs e)
        {
            lblTotalBinders.Text = ((GridView)grdBinderInfo.FocusedView).RowCount.ToString();
            // Checks are cleared on every filter change so that no row hidden by the new filter
            // stays selected for deletion.
            Selection.ClearSelection();

            if (int.Parse(lblTotalBinders.Text) == 0)
            {
                BinderOperations.SelectedRows = 0;
                btnExportExcel.Enabled = false;

            }
            else
            {
                BinderOperations.SelectedRows = Selection.SelectedCount;
                lblSelected.Text = Selection.SelectedCount.ToString();
                // Unselected is the visible total minus the checked count, for example 120 visible
                // and 15 checked gives 105.
                lblUnselected.Text = (int.Parse(lblTotalBinders.Text) - int.Parse(lblSelected.Text)).ToString();
                btnDeleteBinders.Enabled = true;
                BinderOperations.SelectedRows = Selection.SelectedCount;
                btnExportExcel.Enabled = true;
            }
        }

        /// <summary>
        /// Runs on every grid repaint and keeps the counters, the Delete button and
        /// BinderOperations.SelectedRows in line with the current checks.
        /// </summary>
        private void grdBinderInfo_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // With no rows checked, Delete Binders is disabled and the unselected count equals
                // the total.
                if (Selection.SelectedCount == 0)
                {
                    lblSelected.Text = "0";
                    BinderOperations.SelectedRows = 0;
                    lblUnselected.Text = lblTotalBinders.Text;
                    btnDeleteBinders.Enabled = false;
                }
                else
                {
                    // Rows checked while the total label reads zero reset both counters and show
                    // the no-binders message.
                    if (int.Parse(lblTotalBinders.Text) == 0)
                    {
                        MessageBox.Show("There are no binders that meet the criteria you specified.", "Delete Binders Utility", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        BinderOperations.SelectedRows = 0;
                        lblSelected.Text = "0";
                        lblUnselected.Text = "0";
                    }
                    else
                    {
                        BinderOperations.SelectedRows = Selection.SelectedCount;
                        lblSelected.Text = Selection.SelectedCount.ToString();
                        // Same arithmetic as in the filter handler, for example total 120 and
                        // selected 15 gives unselected 105.
                        lblUnselected.Text = (int.Parse(lblTotalBinders.Text) - int.Parse(lblSelected.Text)).ToString();
                        btnDeleteBinders.Enabled = true;
                        BinderOperations.SelectedRows = Selection.SelectedCount;
                        btnExportExcel.Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Saves the grid layout for GetSavedGridLayout to restore next time. FileMode.Create
        /// overwrites any earlier file, and a write failure is traced while the form still closes.
        /// </summary>
        private void DeleteBinders_FormClosing(object sender, FormClosingEventArgs e)
        {
            using (FunctionTimer fnt = new FunctionTimer())
            {
                try
                {
                    // Save the grid layout
                    FileStream stream = new FileStream(Path.Combine(Program.OutputPath, _layoutXmlFilename), FileMode.Create);
                    gridView1.SaveLayoutToStream(stream);
                    stream.Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData for Shift alone is ShiftKey plus the Shift modifier. LButton|ShiftKey has
            // the same value as ControlKey, so the second test matches Ctrl alone with the Control
            // modifier.
            if (e.KeyData == (Keys.ShiftKey | Keys.Shift) ||
                e.KeyData == (Keys.LButton | Keys.ShiftKey | Keys.Control)) {

                // Turns the option on only while Shift or Ctrl is held, changing how a click
                // outside the check-box column treats the current selection.
                gridView1.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            }
        }

        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            // On release KeyData carries no modifier flag, so the plain ShiftKey and ControlKey
            // codes are compared. This turns the option back off once either key is let go.
            if (e.KeyData == Keys.ShiftKey ||
                e.KeyData == Keys.ControlKey) {
                gridView1.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = false;
            }
        }

        #endregion
    }
}
