/*
 * Shows which backups in the wizard's restore chain cannot be restored and lets the user pick a
 * restorable backup as an alternative. Each activation rebuilds four tables from the chain's
 * visible backups: two bound to the grids, and two hidden tables holding colour, backup ID and
 * tooltip text, paired with the bound ones by row index. The layout and column widths are then
 * fitted to the row counts. Selection and focus handlers allow Next only while a restorable row is
 * chosen, and OnWizardNext marks that backup for restore and picks the next page. A report button
 * writes the red error rows to a text file and opens it.
 */
using MELRILIX.BackupRestoreUtil.BL.Restore;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Galdalin.Engagement.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MELRILIX.BackupRestoreUtil
{
    public class ValidationPage : BRWizardPage
    {
        private DevExpress.XtraGrid.GridControl _gcValidationError;
        private DevExpress.XtraGrid.Views.Grid.GridView _gvValidationError;
        private DevExpress.XtraGrid.Columns.GridColumn _backupFinishedTime;
        private DevExpress.XtraGrid.Columns.GridColumn _backupFileName;
        private System.ComponentModel.IContainer components;
        internal DevExpress.XtraGrid.GridControl GcAlternativeOptions;
        internal DevExpress.XtraGrid.Views.Grid.GridView GvAlternativeOptions;
        private DevExpress.XtraGrid.Columns.GridColumn _backupFinished;
        private DevExpress.XtraGrid.Columns.GridColumn _backupFile;
        private DevExpress.XtraEditors.LabelControl _lblAlternativeOption;
        internal System.Windows.Forms.ProgressBar PbRestoreTempDatabase;
        private DevExpress.Utils.ToolTipController _toolTipController1;
        /// <summary>
        /// Set by PopulateGridViewData when at least one backup lands in the error table; the
        /// layout and width code reads it afterwards.
        /// </summary>
        private bool _hasValidationErrorRows;
        private DevExpress.XtraGrid.Columns.GridColumn _resolution;
        private DevExpress.Utils.Behaviors.BehaviorManager _behaviorManager1;
        private System.Windows.Forms.TextBox _lblValidationErrors;
        internal System.Windows.Forms.Button BtnReport;
        /// <summary>
        /// True once any backup lands in the alternatives table; decides whether the alternatives
        /// grid and its label are shown at all.
        /// </summary>
        private bool _hasAlternativeOptionRows;

        /// <summary>
        /// Bound to the error grid; row i pairs with row i of _validationErrorHiddenTable because
        /// both rows are added in the same loop iteration.
        /// </summary>
        private DataTable _validationErrorDataTable = new DataTable();
        private DataTable _alternativeOptionDataTable = new DataTable();
        /// <summary>
        /// Holds per-row display colour and tooltip for the error grid; it is never bound, so it is
        /// read only by index.
        /// </summary>
        private DataTable _validationErrorHiddenTable = new DataTable();
        /// <summary>
        /// Holds the colour name, backup ID and tooltip for each alternatives row. Handlers reach
        /// it through GetDataSourceRowIndex, which maps a grid row handle back to its table index.
        /// </summary>
        private DataTable _alternativeOptionHiddenTable = new DataTable();
        /// <summary>
        /// When set, InitData removes the error grid's existing rows before rebuilding.
        /// </summary>
        internal bool BackupChainChanged { get; set; }
        /// <summary>
        /// A row handle in the alternatives grid, saved on leaving the page and refocused on
        /// return; -1 means nothing to restore.
        /// </summary>
        internal int SelectedRow { get; set; }
        /// <summary>
        /// Holds the directory of the last visible backup processed and is shown as the target
        /// location in the label and report.
        /// </summary>
        private string _selectedFolder = string.Empty;

        public ValidationPage()
        {
            // Set before InitializeComponent so no designer-wired handler can see an unset
            // selection.
            SelectedRow = -1;
            _hasValidationErrorRows = false;
            _hasAlternativeOptionRows = false;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Runs each time the page is shown. It rebuilds the grids, then refocuses the previously
        /// chosen alternative only when the chains were not rebuilt in the meantime, because after
        /// a rebuild the saved handle may point at a different backup.
        /// </summary>
        protected internal override bool OnSetActive()
        {
            if (!base.OnSetActive())
            {
                return false;
            }

            Wizard.ResetNextButtonText();
            InitData();

            if (!Wizard.BackupChainBuilder.ChainsHaveBeenRebuilt)
            {
                ResetSelectedRow();
            }

            // Only Back is enabled at first; the alternatives selection and focus handlers enable
            // Next once a restorable row is chosen.
            Wizard.SetWizardButtons(BRWizardButton.Back);
            PbRestoreTempDatabase.Visible = false;
            return true;
        }

        /// <summary>
        /// Creates the controls and wires every event handler used below. The error grid's copy
        /// option is off, so Ctrl+C is handled by gvValidationError_KeyDown instead.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ValidationPage));
            this._gcValidationError = new DevExpress.XtraGrid.GridControl();
            this._gvValidationError = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._backupFinishedTime = new DevExpress.XtraGrid.Columns.GridColumn();
            this._backupFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this._resolution = new DevExpress.XtraGrid.Columns.GridColumn();
            this._toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
            this.GcAlternativeOptions = new DevExpress.XtraGrid.GridControl();
            this.GvAlternativeOptions = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._backupFinished = new DevExpress.XtraGrid.Columns.GridColumn();
            this._backupFile = new DevExpress.XtraGrid.Columns.GridColumn();
            this._lblAlternativeOption = new DevExpress.XtraEditors.LabelControl();
            this.PbRestoreTempDatabase = new System.Windows.Forms.ProgressBar();
            this._behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this._lblValidationErrors = new System.Windows.Forms.TextBox();
            this.BtnReport = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcValidationError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gvValidationError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GcAlternativeOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.GvAlternativeOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._behaviorManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // pc_logo
            // 
            resources.ApplyResources(this.pc_logo, "pc_logo");
            // 
            // lbl_Bottom
            // 
            resources.ApplyResources(this.lbl_Bottom, "lbl_Bottom");
            this.lbl_Bottom.Click += new System.EventHandler(this.lbl_Bottom_Click);
            // 
            // lbl_Top
            // 
            resources.ApplyResources(this.lbl_Top, "lbl_Top");
            this.lbl_Top.Click += new System.EventHandler(this.lbl_Top_Click);
            // 
            // lbl_headingSeperator
            // 
            resources.ApplyResources(this.lbl_headingSeperator, "lbl_headingSeperator");
            // 
            // _gcValidationError
            // 
            resources.ApplyResources(this._gcValidationError, "_gcValidationError");
            this._gcValidationError.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this._gcValidationError.MainView = this._gvValidationError;
            this._gcValidationError.Name = "_gcValidationError";
            this._gcValidationError.ToolTipController = this._toolTipController1;
            this._gcValidationError.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gvValidationError});
            // 
            // _gvValidationError
            // 
            this._gvValidationError.Appearance.FocusedCell.BackColor = ((System.Drawing.Color)(resources.GetObject("_gvValidationError.Appearance.FocusedCell.BackColor")));
            this._gvValidationError.Appearance.FocusedCell.Options.UseBackColor = true;
            this._gvValidationError.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._backupFinishedTime,
            this._backupFileName,
            this._resolution});
            this._gvValidationError.GridControl = this._gcValidationError;
            resources.ApplyResources(this._gvValidationError, "_gvValidationError");
            this._gvValidationError.GroupRowHeight = 0;
            this._gvValidationError.Name = "_gvValidationError";
            this._gvValidationError.OptionsBehavior.Editable = false;
            this._gvValidationError.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.False;
            this._gvValidationError.OptionsClipboard.ClipboardMode = DevExpress.Export.ClipboardMode.Details;
            this._gvValidationError.OptionsClipboard.CopyColumnHeaders = DevExpress.Utils.DefaultBoolean.True;
            this._gvValidationError.OptionsSelection.MultiSelect = true;
            this._gvValidationError.OptionsView.ColumnAutoWidth = false;
            this._gvValidationError.OptionsView.ShowGroupPanel = false;
            this._gvValidationError.OptionsView.ShowIndicator = false;
            this._gvValidationError.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gvValidationError_CustomDrawCell);
            this._gvValidationError.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvValidationError_RowStyle);
            this._gvValidationError.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvValidationError_SelectionChanged);
            this._gvValidationError.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvValidationError_KeyDown);
            this._gvValidationError.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvValidationError_MouseMove);
            // 
            // _backupFinishedTime
            // 
            resources.ApplyResources(this._backupFinishedTime, "_backupFinishedTime");
            this._backupFinishedTime.MaxWidth = 200;
            this._backupFinishedTime.MinWidth = 100;
            this._backupFinishedTime.Name = "_backupFinishedTime";
            // 
            // _backupFileName
            // 
            resources.ApplyResources(this._backupFileName, "_backupFileName");
            this._backupFileName.MaxWidth = 600;
            this._backupFileName.MinWidth = 400;
            this._backupFileName.Name = "_backupFileName";
            // 
            // _resolution
            // 
            resources.ApplyResources(this._resolution, "_resolution");
            this._resolution.FieldName = "Resolution";
            this._resolution.Name = "_resolution";
            // 
            // _toolTipController1
            // 
            this._toolTipController1.Appearance.Options.UseTextOptions = true;
            this._toolTipController1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this._toolTipController1.AutoPopDelay = 15000;
            this._toolTipController1.CloseOnClick = DevExpress.Utils.DefaultBoolean.False;
            this._toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
            // 
            // GcAlternativeOptions
            // 
            resources.ApplyResources(this.GcAlternativeOptions, "GcAlternativeOptions");
            this.GcAlternativeOptions.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.GcAlternativeOptions.MainView = this.GvAlternativeOptions;
            this.GcAlternativeOptions.Name = "GcAlternativeOptions";
            this.GcAlternativeOptions.ToolTipController = this._toolTipController1;
            this.GcAlternativeOptions.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.GvAlternativeOptions});
            this.GcAlternativeOptions.Load += new System.EventHandler(this.gcAlternativeOptions_Load);
            // 
            // GvAlternativeOptions
            // 
            this.GvAlternativeOptions.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._backupFinished,
            this._backupFile});
            this.GvAlternativeOptions.GridControl = this.GcAlternativeOptions;
            resources.ApplyResources(this.GvAlternativeOptions, "GvAlternativeOptions");
            this.GvAlternativeOptions.GroupRowHeight = 0;
            this.GvAlternativeOptions.Name = "GvAlternativeOptions";
            this.GvAlternativeOptions.OptionsBehavior.Editable = false;
            this.GvAlternativeOptions.OptionsSelection.MultiSelect = true;
            this.GvAlternativeOptions.OptionsView.ColumnAutoWidth = false;
            this.GvAlternativeOptions.OptionsView.ShowGroupPanel = false;
            this.GvAlternativeOptions.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.gvAlternativeOptions_RowCellStyle);
            this.GvAlternativeOptions.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gvAlternativeOptions_RowStyle);
            this.GvAlternativeOptions.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvAlternativeOptions_SelectionChanged);
            this.GvAlternativeOptions.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvAlternativeOptions_FocusedRowChanged);
            // 
            // _backupFinished
            // 
            resources.ApplyResources(this._backupFinished, "_backupFinished");
            this._backupFinished.MaxWidth = 200;
            this._backupFinished.MinWidth = 100;
            this._backupFinished.Name = "_backupFinished";
            // 
            // _backupFile
            // 
            resources.ApplyResources(this._backupFile, "_backupFile");
            this._backupFile.MaxWidth = 600;
            this._backupFile.MinWidth = 400;
            this._backupFile.Name = "_backupFile";
            // 
            // _lblAlternativeOption
            // 
            resources.ApplyResources(this._lblAlternativeOption, "_lblAlternativeOption");
            this._lblAlternativeOption.Name = "_lblAlternativeOption";
            // 
            // PbRestoreTempDatabase
            // 
            resources.ApplyResources(this.PbRestoreTempDatabase, "PbRestoreTempDatabase");
            this.PbRestoreTempDatabase.Name = "PbRestoreTempDatabase";
            // 
            // _lblValidationErrors
            // 
            this._lblValidationErrors.BackColor = System.Drawing.SystemColors.Window;
            this._lblValidationErrors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            resources.ApplyResources(this._lblValidationErrors, "_lblValidationErrors");
            this._lblValidationErrors.Name = "_lblValidationErrors";
            this._lblValidationErrors.ReadOnly = true;
            this._lblValidationErrors.TextChanged += new System.EventHandler(this.lblValidationErrors_TextChanged);
            // 
            // BtnReport
            // 
            resources.ApplyResources(this.BtnReport, "BtnReport");
            this.BtnReport.Name = "BtnReport";
            this.BtnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // ValidationPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.BtnReport);
            this.Controls.Add(this._lblValidationErrors);
            this.Controls.Add(this.PbRestoreTempDatabase);
            this.Controls.Add(this._lblAlternativeOption);
            this.Controls.Add(this.GcAlternativeOptions);
            this.Controls.Add(this._gcValidationError);
            this.Name = "ValidationPage";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ValidationPage_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ValidationPage_KeyDown);
            this.Validated += new System.EventHandler(this.ValidationPage_Validated);
            this.Controls.SetChildIndex(this.lbl_headingSeperator, 0);
            this.Controls.SetChildIndex(this.pc_logo, 0);
            this.Controls.SetChildIndex(this.lbl_Top, 0);
            this.Controls.SetChildIndex(this.lbl_Bottom, 0);
            this.Controls.SetChildIndex(this._gcValidationError, 0);
            this.Controls.SetChildIndex(this.GcAlternativeOptions, 0);
            this.Controls.SetChildIndex(this._lblAlternativeOption, 0);
            this.Controls.SetChildIndex(this.PbRestoreTempDatabase, 0);
            this.Controls.SetChildIndex(this._lblValidationErrors, 0);
            this.Controls.SetChildIndex(this.BtnReport, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pc_logo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gcValidationError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gvValidationError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GcAlternativeOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.GvAlternativeOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._behaviorManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// The order matters: InitializeValidationErrorView fills the tables and the row flags, and
        /// the height and width steps read both afterwards.
        /// </summary>
        protected void InitData()
        {
            try
            {
                if (BackupChainChanged)
                {
                    var rowCount = _gvValidationError.RowCount;
                    // Rows are deleted from the last index down so that removing one row does not
                    // shift the indexes still to be visited.
                    for (var i = rowCount - 1; i >= 0; i--)
                    {
                        _gvValidationError.DeleteRow(i);
                    }
                }
                GvAlternativeOptions.ClearSelection();

                InitializeValidationErrorView();
                AdjustGridViewsHeight();
                AdjustColumnWidth();
                SetColumnHeaders();
                EnableCopyPasteFileName();
            }
            catch (DisplayableException exception)
            {
                // A DisplayableException also resets the buttons to Back only. Any other exception
                // is logged first, and both kinds are shown to the user without rethrowing.
                Wizard.SetWizardButtons(BRWizardButton.Back);
                MessageBox.Show(exception.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception exception)
            {
                Wizard.LogApp.WriteToLogFile(exception.Message);
                MessageBox.Show(exception.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void EnableCopyPasteFileName()
        {
        }

        /// <summary>
        /// Returns the name of the next page. The default is the confirmation page, or the binder
        /// page for binder restores. The name of this page is returned to stay here after an error.
        /// </summary>
        protected internal override string OnWizardNext()
        {
            var nextPage = "ConfirmPage";
            try
            {
                // Cleared so that returning to this page later restores the saved selection in
                // OnSetActive.
                Wizard.BackupChainBuilder.ChainsHaveBeenRebuilt = false;
                if (GvAlternativeOptions.SelectedRowsCount > 0)
                {
                    var selectedRows = GvAlternativeOptions.GetSelectedRows();
                    // Only the first selected row counts, even though the grid allows
                    // multi-select.
                    var selectedRow = selectedRows[0];
                    if (selectedRow >= 0)
                    {
                        SelectedRow = selectedRow;
                        // Maps the grid handle to its table index so the hidden row with the
                        // matching BackupFileID is read even if the grid reorders rows.
                        var filteredRow = _alternativeOptionHiddenTable.Rows[GvAlternativeOptions.GetDataSourceRowIndex(selectedRow)];
                        // The ID is compared as a string because the hidden table stores every
                        // value as text.
                        var selectedBackup = Wizard.BackupChainBuilder.BackupFileChain.First(a => a.Id.ToString() == filteredRow["BackupFileID"].ToString());

                        // Missing bins are checked before the backup is marked for restore. A
                        // DisplayableException from either call skips the marking and the page
                        // change.
                        Wizard.BackupChainBuilder.CheckMissingBins(selectedBackup);
                        Wizard.BackupChainBuilder.MarkSelectedBackupsForRestore(selectedBackup);

                        if (Wizard.IsBinderRestore)
                        {
                            // Flags the binder page so it knows the chosen backup changed since it
                            // was last shown.
                            Wizard.GetSelectIndividualBindersPage().bChanged = true;
                        }
                    }
                }
                if (Wizard.IsBinderRestore)
                {
                    nextPage = "SelectIndividualBindersPage";
                }
            }
            catch (DisplayableException exception)
            {
                // This one message is not shown. Only Back stays enabled and null is returned
                // instead of a page name.
                if (exception.Message == BackupRestoreWizard.resMgr.GetString("DATA_MAY_LOOSE_CONSISTENCY_AFTER_RESTORE"))
                {
                    Wizard.SetWizardButtons(BRWizardButton.Back);
                    return null;
                }

                MessageBox.Show(exception.Message, BackupRestoreWizard.resMgr.GetString("APPLICATION_TITLE"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                nextPage = "ValidationPage";
            }
            return nextPage;
        }

        /// <summary>
        /// Fills the instruction label, then splits the vertical space between the label and the
        /// progress bar among the grids. For example, with the progress bar at Y 400 and the label
        /// at Y 60 with height 40, textHeight is 400 - 100 - 14 = 286.
        /// </summary>
        private void AdjustGridViewsHeight()
        {
            // A trailing backslash is added so the folder reads as a directory; an empty folder
            // becomes just a backslash.
            if (!_selectedFolder.EndsWith(@"\"))
            {
                _selectedFolder = _selectedFolder + @"\";
            }
            _lblValidationErrors.Text = BackupRestoreWizard.resMgr.GetString("RESOLVE_ERRORS_IN_RED") +
                                        BackupRestoreWizard.resMgr.GetString("OR_SELECT_A_DIFFERENT_BACKUP") + "." +
                                        Environment.NewLine +
                                        String.Format(BackupRestoreWizard.resMgr.GetString("TARGET_LOCATION_X"), _selectedFolder);
            var pbY = PbRestoreTempDatabase.Location.Y;
            var lblY = _lblValidationErrors.Location.Y;
            var lblHeight = _lblValidationErrors.Height;
            var textHeight = pbY - (lblY + lblHeight) - 14;

            if (_hasAlternativeOptionRows)
            {
                GcAlternativeOptions.Visible = true;
                _lblAlternativeOption.Visible = true;

                var totalRowCount = _validationErrorDataTable.Rows.Count + _alternativeOptionDataTable.Rows.Count;
                // This is the share of height given to errors, clamped to 0.45–0.78. totalRowCount
                // is never zero here, because this branch requires at least one alternative row.
                var validationErrorPercent = (_validationErrorDataTable.Rows.Count / (float)totalRowCount);
                if (validationErrorPercent > 0.78)
                {
                    validationErrorPercent = 0.78f;
                }
                if (validationErrorPercent < 0.45)
                {
                    validationErrorPercent = 0.45f;
                }
                // Example: 2 errors and 8 alternatives give 0.2, which is clamped to 0.45. With
                // textHeight 286, the error grid gets (286-40)*0.45 = 110 and the alternatives
                // grid gets 246*0.55+10 = 145.
                _gcValidationError.Height = (int)((textHeight - 40) * validationErrorPercent);

                GcAlternativeOptions.Height = (int)((textHeight - 40) * (1 - validationErrorPercent)) + 10;

                // The alternatives grid is placed 32 pixels below the error grid and its label 14
                // pixels below, so the label sits between the two grids.
                GcAlternativeOptions.Location = new System.Drawing.Point(GcAlternativeOptions.Location.X,
                    _gcValidationError.Location.Y + _gcValidationError.Height + 32);
                _lblAlternativeOption.Location = new System.Drawing.Point(_lblAlternativeOption.Location.X,
                    _gcValidationError.Location.Y + _gcValidationError.Height + 14);
            }
            else
            {
                // With no alternatives, the label omits the advice to select a different backup,
                // and the error grid takes all of textHeight.
                _lblValidationErrors.Text = BackupRestoreWizard.resMgr.GetString("RESOLVE_ERRORS_IN_RED") +
                                            "." +
                                            Environment.NewLine +
                                            String.Format(BackupRestoreWizard.resMgr.GetString("TARGET_LOCATION_X"), _selectedFolder);
                GcAlternativeOptions.Visible = false;
                _lblAlternativeOption.Visible = false;
                _gcValidationError.Height = textHeight;
            }
            _lblValidationErrors.Enabled = true;
        }

        /// <summary>
        /// Resets both row flags before PopulateGridViewData sets them again, so flags from an
        /// earlier visit cannot survive a rebuild that yields no rows.
        /// </summary>
        protected void InitializeValidationErrorView()
        {
            _hasValidationErrorRows = false;
            _hasAlternativeOptionRows = false;

            PopulateGridViewData();

            // The table is always bound, so with no rows the grid does not keep showing earlier
            // rows. Columns are repopulated only when rows exist.
            _gcValidationError.DataSource = _validationErrorDataTable;
            if (_hasValidationErrorRows)
            {
                _gcValidationError.MainView.PopulateColumns();
            }
            GcAlternativeOptions.DataSource = _alternativeOptionDataTable;
            if (_hasAlternativeOptionRows)
            {
                GcAlternativeOptions.MainView.PopulateColumns();
            }

            PbRestoreTempDatabase.Visible = false;

            _gvValidationError.ClearSelection();
            GvAlternativeOptions.ClearSelection();

            // Focus highlighting is turned off here; the alternatives handlers turn it back on
            // only for restorable rows.
            _gvValidationError.OptionsSelection.EnableAppearanceFocusedRow = false;
            _gvValidationError.OptionsBehavior.Editable = false;

            GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedRow = false;
            GvAlternativeOptions.OptionsBehavior.Editable = false;

            GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedCell = false;
            GvAlternativeOptions.FocusRectStyle = DrawFocusRectStyle.None;
        }

        /// <summary>
        /// Captions are set by column position, so the grids' column order must match the column
        /// order PopulateGridViewData gives the tables.
        /// </summary>
        private void SetColumnHeaders()
        {
            BackupRestoreWizard.resMgr.GetString("BACKUP_FINISHED_ON");
            _gvValidationError.Columns[0].Caption = BackupRestoreWizard.resMgr.GetString("BACKUP_FINISHED_ON");
            _gvValidationError.Columns[1].Caption = BackupRestoreWizard.resMgr.GetString("BACKUP_FILE_NAME");
            _gvValidationError.Columns[2].Caption = BackupRestoreWizard.resMgr.GetString("RESOLUTION");
            GvAlternativeOptions.Columns[0].Caption = BackupRestoreWizard.resMgr.GetString("BACKUP_FINISHED_ON");
            GvAlternativeOptions.Columns[1].Caption = BackupRestoreWizard.resMgr.GetString("BACKUP_FILE_NAME");
        }

        /// <summary>
        /// Fits the date and resolution columns to their content and gives the file name column the
        /// rest of the error grid's width. For example, an 800-pixel grid with 120 and 200 pixel
        /// columns leaves 480, or 460 when a horizontal scrollbar is present.
        /// </summary>
        private void AdjustColumnWidth()
        {
            if (_hasValidationErrorRows)
            {
                var viewInfo = _gvValidationError.GetViewInfo() as GridViewInfo;
                // Columns are looked up by the table column names set in PopulateGridViewData, so
                // renaming one there requires changing it here.
                _gvValidationError.Columns["BackupFinishedTime"].BestFit();
                _gvValidationError.Columns["BackupFileName"].BestFit();
                _gvValidationError.Columns["Resolution"].BestFit();
                int columnWidth;
                if (viewInfo != null && viewInfo.HScrollBarPresence == ScrollBarPresence.Visible)
                {
                    columnWidth = _gcValidationError.Width - _gvValidationError.Columns["BackupFinishedTime"].Width - _gvValidationError.Columns["Resolution"].Width - 20;
                }
                else
                {
                    columnWidth = _gcValidationError.Width - _gvValidationError.Columns["BackupFinishedTime"].Width - _gvValidationError.Columns["Resolution"].Width;
                }
                _gvValidationError.Columns["BackupFileName"].Width = columnWidth;
            }
            if (_hasAlternativeOptionRows)
            {
                var viewInfo = GvAlternativeOptions.GetViewInfo() as GridViewInfo;
                GvAlternativeOptions.Columns["BackupFinished"].BestFit();
                int columnWidth;
                if (viewInfo != null && viewInfo.HScrollBarPresence == ScrollBarPresence.Visible)
                {
                    columnWidth = GcAlternativeOptions.Width - GvAlternativeOptions.Columns["BackupFinished"].Width - 20;
                }
                else
                {
                    columnWidth = GcAlternativeOptions.Width - GvAlternativeOptions.Columns["BackupFinished"].Width;
                }
                // The file column is only ever widened to fill the grid, never narrowed below its
                // best-fit width.
                if (GvAlternativeOptions.Columns["BackupFile"].Width < columnWidth)
                {
                    GvAlternativeOptions.Columns["BackupFile"].Resize(columnWidth);
                }
            }
        }

        /// <summary>
        /// Recreates all four tables on each call. It then walks the visible backups in chain order
        /// and picks a colour for each by priority: fork point, restorable, dummy, found in the
        /// selected folder, or otherwise red.
        /// </summary>
        private void PopulateGridViewData()
        {
            _validationErrorDataTable = new DataTable();
            _validationErrorDataTable.Columns.Add("BackupFinishedTime");
            _validationErrorDataTable.Columns.Add("BackupFileName");
            _validationErrorDataTable.Columns.Add("Resolution");

            _validationErrorHiddenTable = new DataTable();
            _validationErrorHiddenTable.Columns.Add("ForeColor");
            _validationErrorHiddenTable.Columns.Add("ToolTipValidation");

            _alternativeOptionDataTable = new DataTable();
            _alternativeOptionDataTable.Columns.Add("BackupFinished");
            _alternativeOptionDataTable.Columns.Add("BackupFile");

            _alternativeOptionHiddenTable = new DataTable();
            _alternativeOptionHiddenTable.Columns.Add("Color");
            _alternativeOptionHiddenTable.Columns.Add("BackupFileID");
            _alternativeOptionHiddenTable.Columns.Add("ToolTipOptions");

            var anyCanRestore = false;

            // Example: for the chain [A missing, B restorable, C found in folder], A goes to the
            // error table as DarkRed, while B (DarkGreen) and C (LightGray) go to the
            // alternatives. From the first restorable backup onward, every later one is an
            // alternative.
            foreach (var backupFile in Wizard.BackupChainBuilder.BackupFileChain.Where(a => a.Visible))
            {
                string color;
                if (backupFile.IsForkPointIndicator)
                {
                    color = "LightBlue";
                }
                else if (backupFile.CanRestore)
                {
                    color = "DarkGreen";
                    anyCanRestore = true;
                }
                else if (backupFile.IsDummy)
                {
                    color = "DarkRed";
                }
                else if (backupFile.FoundInSelectedFolder)
                {
                    color = "LightGray";
                }
                else
                {
                    color = "DarkRed";
                }
                // Only the first backup set's finish time is used, so each backup needs at least
                // one set. An unset time (DateTime.MinValue) is shown as "..."; other times use
                // the invariant culture so the text does not depend on the user's locale.
                var backupFinished = backupFile.BackupSets[0].BackupFinishTime == DateTime.MinValue
                                         ? "..."
                                         : backupFile.BackupSets[0].BackupFinishTime
                                             .ToString(System.Globalization.CultureInfo.InvariantCulture);
                DataRow dataRow;
                if (anyCanRestore)
                {
                    // The visible row and its hidden row are added together, keeping the two
                    // tables aligned by index.
                    dataRow = _alternativeOptionDataTable.NewRow();
                    dataRow["BackupFinished"] = backupFinished;
                    dataRow["BackupFile"] = backupFile.DisplayName;
                    _alternativeOptionDataTable.Rows.Add(dataRow);
                    dataRow = _alternativeOptionHiddenTable.NewRow();
                    dataRow["Color"] = color;
                    dataRow["BackupFileID"] = backupFile.Id;
                    dataRow["ToolTipOptions"] = backupFile.ToolTip;
                    _alternativeOptionHiddenTable.Rows.Add(dataRow);
                    _hasAlternativeOptionRows = true;
                }
                else
                {
                    dataRow = _validationErrorDataTable.NewRow();
                    dataRow["BackupFinishedTime"] = backupFinished;
                    dataRow["BackupFileName"] = backupFile.DisplayName;
                    dataRow["Resolution"] = backupFile.Resolution;
                    _validationErrorDataTable.Rows.Add(dataRow);
                    dataRow = _validationErrorHiddenTable.NewRow();
                    dataRow["ForeColor"] = color;
                    dataRow["ToolTipValidation"] = backupFile.ToolTip;
                    _validationErrorHiddenTable.Rows.Add(dataRow);
                    _hasValidationErrorRows = true;
                }
                // Overwritten on each pass, so the shown target is the directory of the last
                // visible backup.
                _selectedFolder = backupFile.Directory.Trim();
            }
        }

        /// <summary>
        /// Focusing the saved handle raises gvAlternativeOptions_FocusedRowChanged, which sets the
        /// Next button for that row.
        /// </summary>
        private void ResetSelectedRow()
        {
            if (SelectedRow >= 0)
            {
                GvAlternativeOptions.FocusedRowHandle = SelectedRow;
            }
        }

        /// <summary>
        /// Colours each error row from its hidden-table colour name, using the row handle directly
        /// as the index; group and other negative handles are skipped.
        /// </summary>
        private void gvValidationError_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (e.RowHandle < 0)
            {
                return;
            }

            var color = _validationErrorHiddenTable.Rows[e.RowHandle]["ForeColor"].ToString();
            switch (color)
            {
                case "DarkGreen":
                    e.Appearance.ForeColor = Color.DarkGreen;
                    break;
                case "LightBlue":
                    e.Appearance.ForeColor = Color.LightBlue;
                    break;
                case "LightGray":
                    // LightGray rows are drawn in black text; every red variant is drawn DarkRed.
                    e.Appearance.ForeColor = Color.Black;
                    break;
                case "Red":
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
                case "LightRed":
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
                case "DarkRed":
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
            }
        }

        /// <summary>
        /// The same colour mapping as for the error rows, but the handle is mapped to a data source
        /// index first.
        /// </summary>
        private void gvAlternativeOptions_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            if (e.RowHandle < 0)
            {
                return;
            }

            var color = _alternativeOptionHiddenTable.Rows[GvAlternativeOptions.GetDataSourceRowIndex(e.RowHandle)]["Color"].ToString();
            switch (color)
            {
                case "DarkGreen":
                    e.Appearance.ForeColor = Color.DarkGreen;
                    break;
                case "LightBlue":
                    e.Appearance.ForeColor = Color.LightBlue;
                    break;
                case "LightGray":
                    e.Appearance.ForeColor = Color.Black;
                    break;
                case "Red":
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
                case "LightRed":
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
                case "DarkRed":
                    e.Appearance.ForeColor = Color.DarkRed;
                    break;
            }
            GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedRow = true;
            GvAlternativeOptions.Appearance.SelectedRow.Options.UseBackColor = true;
            // Copies the normal row appearance onto the selected-row appearance so that selecting
            // a row does not override the colour just chosen.
            GvAlternativeOptions.Appearance.SelectedRow.Assign(GvAlternativeOptions.PaintAppearance.Row);
        }

        /// <summary>
        /// Saves the focused row so OnSetActive can refocus it on return. The returned page name
        /// comes from the resource string.
        /// </summary>
        protected internal override string OnWizardBack()
        {
            Wizard.BackupChainBuilder.ChainsHaveBeenRebuilt = false;
            SelectedRow = GvAlternativeOptions.FocusedRowHandle;
            return BackupRestoreWizard.resMgr.GetString("LBL_SECOND_PAGE");
        }

        public void EnableModeless(int fEnable)
        {

        }

        public void GetExternal(out object ppDispatch)
        {
            ppDispatch = null;
        }

        private void lbl_Bottom_Click(object sender, EventArgs e)
        {

        }

        private void lbl_Top_Click(object sender, EventArgs e)
        {

        }

        private void ValidationPage_Load(object sender, EventArgs e)
        {
            GvAlternativeOptions.Appearance.SelectedRow.Assign(GvAlternativeOptions.PaintAppearance.Row);
        }

        private void ValidationPage_Validated(object sender, EventArgs e)
        {
            GvAlternativeOptions.Appearance.SelectedRow.Assign(GvAlternativeOptions.PaintAppearance.Row);
        }

        /// <summary>
        /// Selecting in the error grid resets the alternatives highlight to a light gray background
        /// with dark green text.
        /// </summary>
        private void gvValidationError_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GvAlternativeOptions.Appearance.SelectedRow.Assign(GvAlternativeOptions.PaintAppearance.Row);
            GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedRow = true;
            GvAlternativeOptions.Appearance.FocusedRow.BackColor = Color.LightGray;
            GvAlternativeOptions.Appearance.SelectedRow.BackColor = Color.LightGray;
            GvAlternativeOptions.Appearance.FocusedRow.ForeColor = Color.DarkGreen;
            GvAlternativeOptions.Appearance.SelectedRow.ForeColor = Color.DarkGreen;
        }

        /// <summary>
        /// Keeps non-restorable rows unselectable. A LightGray or LightBlue row (found in folder or
        /// fork point) is unselected and Next is disabled; any other row enables Next.
        /// </summary>
        private void gvAlternativeOptions_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            var selectedRows = GvAlternativeOptions.GetSelectedRows();
            if (!selectedRows.Any())
            {
                return;
            }
            var selectedRow = selectedRows[0];
            if (selectedRow >= 0)
            {
                var filteredRow = _alternativeOptionHiddenTable.Rows[GvAlternativeOptions.GetDataSourceRowIndex(selectedRow)];
                if (filteredRow["Color"].ToString() == "LightGray" ||
                    filteredRow["Color"].ToString() == "LightBlue")
                {
                    Wizard.SetWizardButtons(BRWizardButton.Back);
                    GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedRow = false;
                    GvAlternativeOptions.OptionsSelection.EnableAppearanceHideSelection = false;
                    GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedCell = false;
                    // Unselecting changes the selection again, so this handler is re-entered with
                    // the remaining selection.
                    GvAlternativeOptions.UnselectRow(selectedRow);
                    GvAlternativeOptions.SelectionChanged += gvAlternativeOptions_SelectionChanged;
                    return;
                }
            }
            GvAlternativeOptions.Appearance.SelectedRow.Assign(GvAlternativeOptions.PaintAppearance.Row);
            GvAlternativeOptions.Appearance.SelectedRow.Assign(GvAlternativeOptions.PaintAppearance.Row);

            Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);
        }

        /// <summary>
        /// Applies the same rule to focus, which keyboard navigation and ResetSelectedRow change
        /// without a click. Blocked rows get no focus highlight; restorable rows get gray
        /// background with green text.
        /// </summary>
        private void gvAlternativeOptions_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // This indexes the hidden table with the new focused handle. A negative handle, such
            // as one reported while the grid has no rows, is not a valid index and is skipped.
            if (e.FocusedRowHandle < 0)
            {
                return;
            }
            DataRow filteredRow = _alternativeOptionHiddenTable.Rows[GvAlternativeOptions.GetDataSourceRowIndex(e.FocusedRowHandle)];
            if (filteredRow["Color"].ToString() == "LightGray" ||
                filteredRow["Color"].ToString() == "LightBlue")
            {
                Wizard.SetWizardButtons(BRWizardButton.Back);
                GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedRow = false;
                GvAlternativeOptions.OptionsSelection.EnableAppearanceHideSelection = false;
                GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedCell = false;
            }
            else
            {
                Wizard.SetWizardButtons(BRWizardButton.Back | BRWizardButton.Next);
                GvAlternativeOptions.OptionsSelection.EnableAppearanceFocusedRow = true;
                GvAlternativeOptions.Appearance.FocusedRow.BackColor = Color.LightGray;
                GvAlternativeOptions.Appearance.SelectedRow.BackColor = Color.LightGray;
                GvAlternativeOptions.Appearance.FocusedRow.ForeColor = Color.DarkGreen;
                GvAlternativeOptions.Appearance.SelectedRow.ForeColor = Color.DarkGreen;
            }
        }

        private void gcAlternativeOptions_Load(object sender, EventArgs e)
        {
            // Forces the grid to finish initialisation when it loads rather than on first paint.
            GcAlternativeOptions.ForceInitialize();
        }

        /// <summary>
        /// Selected alternatives always draw dark green text, whatever their stored colour.
        /// </summary>
        private void gvAlternativeOptions_RowCellStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs e)
        {
            if (GvAlternativeOptions.IsRowSelected(e.RowHandle))
            {
                e.Appearance.ForeColor = Color.DarkGreen;
            }
        }

        private void gvValidationError_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void gvValidationError_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
        }

        /// <summary>
        /// Supplies a tooltip for data cells in either grid from the matching hidden-table row.
        /// Headers, empty areas and negative handles get none.
        /// </summary>
        private void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            if (e.SelectedControl != _gcValidationError && e.SelectedControl != GcAlternativeOptions) return;
            ToolTipControlInfo info = null;
            GridView view;
            if (e.SelectedControl == _gcValidationError)
            {
                view = _gcValidationError.GetViewAt(e.ControlMousePosition) as GridView;
            }
            else
            {
                view = GcAlternativeOptions.GetViewAt(e.ControlMousePosition) as GridView;
            }
            if (view == null) return;

            GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
            if (hitInfo.HitTest == GridHitTest.RowCell)
            {
                string controlText;
                // The object key combines the hit-test kind and the row handle, for example
                // "RowCell3". This makes each row a distinct tooltip object for the controller.
                var rowCellInfo = hitInfo.HitTest + hitInfo.RowHandle.ToString();
                if (hitInfo.RowHandle < 0)
                {
                    return;
                }
                if (e.SelectedControl == _gcValidationError)
                {
                    // The error grid indexes its hidden table by handle directly; the alternatives
                    // grid maps through GetDataSourceRowIndex.
                    var filteredRow = _validationErrorHiddenTable.Rows[hitInfo.RowHandle];
                    controlText = filteredRow["ToolTipValidation"].ToString();
                }
                else
                {
                    var filteredRow = _alternativeOptionHiddenTable.Rows[GvAlternativeOptions.GetDataSourceRowIndex(hitInfo.RowHandle)];
                    controlText = filteredRow["ToolTipOptions"].ToString();

                }
                info = new ToolTipControlInfo(rowCellInfo, controlText);
            }
            if (info != null) e.Info = info;
        }

        /// <summary>
        /// Copies the focused cell's text on Ctrl+C. A null or empty cell shows a message instead.
        /// Either way the key is marked handled.
        /// </summary>
        private void gvValidationError_KeyDown(object sender, KeyEventArgs e)
        {
            GridView view = sender as GridView;
            if (e.Control && e.KeyCode == Keys.C)
            {
                if (view != null && (view.GetRowCellValue(view.FocusedRowHandle, view.FocusedColumn) != null && view.GetRowCellValue(view.FocusedRowHandle, view.FocusedColumn).ToString() != string.Empty))
                {
                    Clipboard.SetText(view.GetRowCellValue(view.FocusedRowHandle, view.FocusedColumn).ToString());
                }
                else
                {
                    MessageBox.Show("The value in the selected cell is null or empty!");
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Copies the whole instruction text when the read-only box has focus and Ctrl+C is
        /// pressed.
        /// </summary>
        private void ValidationPage_KeyDown(object sender, KeyEventArgs e)
        {
            if (_lblValidationErrors.ContainsFocus && e.Control && e.KeyCode == Keys.C)
            {
                Clipboard.SetText(_lblValidationErrors.Text);
            }
        }

        private void lblValidationErrors_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Builds a plain-text report of the DarkRed error rows only, listing each file name and
        /// its tooltip text as the resolution. It writes the report to the temp folder and opens it
        /// in Notepad.
        /// </summary>
        private void SaveAndOpenErrorReport()
        {
            var text = string.Empty;
            text += Environment.NewLine;
            text += String.Format(BackupRestoreWizard.resMgr.GetString("TARGET_LOCATION_X"), _selectedFolder);
            text += Environment.NewLine;
            text += Environment.NewLine;

            for (var i = 0; i < _validationErrorDataTable.Rows.Count; i++)
            {
                if (_validationErrorHiddenTable.Rows[i]["ForeColor"].ToString() == "DarkRed")
                {
                    text += Environment.NewLine;
                    text += Environment.NewLine + _gvValidationError.Columns["BackupFileName"].Caption + ":\t" + _validationErrorDataTable.Rows[i][1].ToString();
                    text += Environment.NewLine;
                    text += Environment.NewLine + _gvValidationError.Columns["Resolution"].Caption + ":";
                    var errorMessage = _validationErrorHiddenTable.Rows[i]["ToolTipValidation"].ToString();
                    // The text is split on '\n' only. The first line follows the caption after two
                    // tabs and later lines get three, so continuation lines are indented further.
                    var lines = errorMessage.Split('\n');
                    var first = true;
                    foreach (var item in lines)
                    {
                        if (first)
                        {
                            text += "\t\t" + item;
                            first = false;
                        }
                        else
                        {
                            text += "\t\t\t" + item;
                        }
                    }
                    text += Environment.NewLine;
                    text += Environment.NewLine;
                }
            }

            var tempPath = Path.GetTempPath().Trim();
            if (!tempPath.EndsWith(@"\"))
            {
                tempPath = tempPath + @"\";
            }

            // The name is fixed, so each report overwrites the previous one in the temp folder.
            var fullPath = tempPath + "Backup Restore Utility - Restore from Transaction Log backup - Validation Report.txt";

            // WriteAllText creates or replaces the file. An I/O failure here is not caught and
            // stops the report before Notepad starts.
            File.WriteAllText(fullPath, text);

            var p = new Process();
            p.StartInfo.FileName = "notepad.exe";
            p.StartInfo.Arguments = fullPath;
            p.Start();
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            SaveAndOpenErrorReport();
        }
    }
}
