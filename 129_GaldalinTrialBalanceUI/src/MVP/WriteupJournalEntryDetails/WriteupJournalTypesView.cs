/*
 * Hosts a modal grid editor for a list of journal types, with an abbreviation column and a name
 * column, and hands validation, change notices, deletion and closing to an attached presenter.
 * RefreshView binds the grid to ViewModel.JournalTypes. Focus changes and the New button keep
 * ViewModel.CurrentJournalType on the row being edited, so the presenter's parameterless checks
 * act on that row. Every grid validation handler reads _checkingForUnsavedWork: in normal editing
 * it shows errors, and during the close-time probe it reports failure instead. AttachPresenter and
 * ViewModel must be set before the form is shown, because the handlers use both without null
 * checks.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class WriteupJournalTypesView : Form, IWriteupJournalTypesView
    {
        /// <summary>
        /// Set only inside HasUnsavedWork; while true, the validation handlers report failure
        /// instead of showing errors.
        /// </summary>
        private bool _checkingForUnsavedWork;
        /// <summary>
        /// True only during RefreshView's rebind; while set, HasUnsavedWork answers false without
        /// validating.
        /// </summary>
        private bool _isInitializing;
        private IWriteupJournalTypesPresenter _presenter;

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl _gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _gridView;
        private DevExpress.XtraGrid.Columns.GridColumn _abbreviationColumn;
        private DevExpress.XtraGrid.Columns.GridColumn _descriptionColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _abbreviationTextEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _descriptionTextEdit;
        private System.Windows.Forms.Label _gridLabel;
        private System.Windows.Forms.Button _newButton;
        private System.Windows.Forms.Button _deleteButton;
        private System.Windows.Forms.Button _closeButton;

        public WriteupJournalTypesView()
        {
            InitializeComponent();
        }

        public WriteupJournalTypesViewModel ViewModel { get; set; }
        
        public void AttachPresenter(IWriteupJournalTypesPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Explicit interface member so the presenter can open the form modally.
        /// </summary>
        void IWriteupJournalTypesView.ShowDialog()
        {
            ShowDialog();
        }

        public void RefreshView()
        {
            _isInitializing = true;
            // Clearing first drops the old binding; the BindingList wraps the view model's list,
            // so grid edits and new rows land in ViewModel.JournalTypes.
            _gridControl.DataSource = null;
            _gridControl.DataSource = new BindingList<WriteupJournalTypeViewModel>(ViewModel.JournalTypes);
            _isInitializing = false;
        }

        private void Grid_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // During the probe the exception escapes ValidateChildren and HasUnsavedWork's catch
            // reports unsaved work; otherwise NoAction suppresses the grid's own message, and the
            // column errors set in Grid_ValidateRow show the reasons.
            e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.ThrowException : ExceptionMode.NoAction;
        }

        private void Grid_InvalidValueException(object sender, DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs e)
        {
            // DisplayError shows the ErrorText that Grid_ValidatingEditor set.
            e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.ThrowException : ExceptionMode.DisplayError;
        }

        private void Grid_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            // A blank new row is discarded rather than validated.
            if (EmptyRowCheck())
                return;
            var validationResult = _presenter.ValidateJournalType();
            if (!validationResult.IsValid)
            {
                e.Valid = false;
                // Old errors are cleared first because SetColumnErrors appends; two abbreviation
                // messages "a" and "b" yield " a b" on that column.
                ResetAllColumnErrors();
                SetColumnErrors(validationResult);
            }
        }

        private void ResetAllColumnErrors()
        {
            foreach (GridColumn column in _gridView.Columns)
                _gridView.SetColumnError(column, string.Empty);
        }

        private void SetColumnErrors(BL.Models.ValidationResult validationResult)
        {
            foreach (var fieldMessage in validationResult.Messages)
            {
                var column = FieldNameToColumn(fieldMessage.Field);
                if (column == null)
                    throw new Exception("could not map error to column");
                var errorToAdd = _gridView.GetColumnError(column);
                _gridView.SetColumnError(column, errorToAdd + " " + fieldMessage.Message);
            }
        }

        /// <summary>
        /// "Name" is the FieldName bound to the description column, so both spellings refer to the
        /// same field; any other name throws.
        /// </summary>
        private GridColumn FieldNameToColumn(string fieldName)
        {
            switch (fieldName)
            {
                case "Abbreviation":
                    return _abbreviationColumn;
                case "Name":
                    return _descriptionColumn;
                default:
                    throw new Exception("field name does not map to a column");
            }
        }

        private void Grid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (_checkingForUnsavedWork)
            {
                // In the probe an open editor is valid only if its value is unchanged, so a typed
                // but uncommitted value counts as unsaved work.
                e.Valid = !_gridView.IsEditing || _gridView.ActiveEditor.EditValue == _gridView.ActiveEditor.OldEditValue;
                return;
            }

            // Only the focused column's validator runs, on the value about to be committed.
            if (_gridView.FocusedColumn == _abbreviationColumn)
            {
                var abbreviationResult = _presenter.ValidateAbbreviation(e.Value as string);
                if (!abbreviationResult.IsValid)
                {
                    e.ErrorText = abbreviationResult.AccumulateMessages();
                    e.Valid = false;
                }
            }
            if (_gridView.FocusedColumn == _descriptionColumn)
            {
                var nameResult = _presenter.ValidateDescription(e.Value as string);
                if (!nameResult.IsValid)
                {
                    e.ErrorText = nameResult.AccumulateMessages();
                    e.Valid = false;
                }
            }
        }

        private void Grid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Raised after the value is written to the row, so the presenter sees the new value on
            // CurrentJournalType.
            if (e.Column == _abbreviationColumn)
                _presenter.CurrentAbbreviationChanged();
            if (e.Column == _descriptionColumn)
                _presenter.CurrentNameChanged();
        }

        private void NewButton_Click(object sender, EventArgs e)
        {
            // AddNewRow focuses the new row; the view model is pointed at it before the
            // abbreviation editor opens.
            _gridView.AddNewRow();
            var rowHandle = _gridView.FocusedRowHandle;
            ViewModel.CurrentJournalType = _gridView.GetRow(rowHandle) as WriteupJournalTypeViewModel;
            _gridView.SelectCell(rowHandle, _abbreviationColumn);
            _gridView.ShowEditor();
        }

        private void DeleteButton_Click(object sender, EventArgs e)
        {
            // Delete on a blank new row only discards it.
            if (EmptyRowCheck())
                return;
            _presenter.DeleteWriteupJournalType();
        }

        private bool EmptyRowCheck()
        {
            // A row counts as blank when the presenter says so and no editor is open or the open
            // editor's text is null or empty; the editor is then closed and the pending row
            // cancelled so validation cannot block.
            if (_presenter.IsRowEmpty() && (!_gridView.IsEditing || string.IsNullOrEmpty(_gridView.ActiveEditor.EditValue as string)))
            {
                if (_gridView.IsEditing)
                    _gridView.HideEditor();
                _gridView.CancelUpdateCurrentRow();
                return true;
            }
            else
                return false;
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private bool HasUnsavedWork()
        {
            if (_isInitializing)
                return false;
            try
            {
                _checkingForUnsavedWork = true;
                // Runs validation on the child controls with the probe flag set; a false result or
                // an escaped exception both mean unsaved work, and finally always clears the flag.
                return !this.ValidateChildren();
            }
            catch (Exception)
            {
                return true;
            }
            finally
            {
                _checkingForUnsavedWork = false;
            }
        }

        private bool CheckForUnsavedWork()
        {
            if (HasUnsavedWork())
            {
                // Button2 (No) is the default. Answering No cancels the close and validates again
                // in normal mode so the errors appear; Yes lets the close go ahead.
                var saveChanges = AppMessageBox.ShowYesNo(Localizer.GetMessage(MessageId.pmscSaveChanges), Localizer.GetMessage(MessageId.DataEmpty), MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No;
                if (saveChanges)
                {
                    this.ValidateChildren();
                }
                return saveChanges;
            }
            else
                return false;
        }

        private void Form_Closing(object sender, FormClosingEventArgs e)
        {
            // After a blank row is discarded the handler returns early, so _presenter.Closing is
            // not called on that path.
            if (EmptyRowCheck())
                return;
            if (CheckForUnsavedWork())
            {
                e.Cancel = true;
                return;
            }
            _presenter.Closing();
        }

        private void Grid_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Becomes null when the focused row is not a journal type view model.
            ViewModel.CurrentJournalType = _gridView.GetFocusedRow() as WriteupJournalTypeViewModel;
        }

        private void Form_Load(object sender, EventArgs e)
        {
            Text = Localizer.GetFormText(3500, 2166);
            Icon = GlobalResources.MainIcon;
        }

        /// <summary>
        /// Shared by both text editors: "  AB " becomes "AB" before it reaches the bound row.
        /// </summary>
        private void TextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e) {
          //### Trim the strings before they are imported into the view model
          if (null != e.Value && e.Value is string) {
            string strParse = e.Value.ToString();
            var strValue = strParse.Trim();
            e.Value = strValue;
          }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Close and Delete have CausesValidation off, so clicking them does not first force the
        /// grid to validate. EnableAllowFocusChange lets focus leave an invalid cell. Rows sort by
        /// abbreviation display text. The red asterisks in the captions rely on
        /// AllowHtmlDrawHeaders. The abbreviation is capped at 3 characters and the name at 50.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Panel panelJournalSetup;
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode3 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode4 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode5 = new DevExpress.XtraGrid.GridLevelNode();
            this._gridLabel = new System.Windows.Forms.Label();
            this._closeButton = new System.Windows.Forms.Button();
            this._gridControl = new DevExpress.XtraGrid.GridControl();
            this._gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this._abbreviationColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._abbreviationTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._descriptionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this._descriptionTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._deleteButton = new System.Windows.Forms.Button();
            this._newButton = new System.Windows.Forms.Button();
            panelJournalSetup = new System.Windows.Forms.Panel();
            panelJournalSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._abbreviationTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._descriptionTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // _panelJournalSetup
            // 
            panelJournalSetup.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            panelJournalSetup.Controls.Add(this._gridLabel);
            panelJournalSetup.Controls.Add(this._closeButton);
            panelJournalSetup.Controls.Add(this._gridControl);
            panelJournalSetup.Controls.Add(this._deleteButton);
            panelJournalSetup.Controls.Add(this._newButton);
            panelJournalSetup.Location = new System.Drawing.Point(-1, 2);
            panelJournalSetup.Name = "_panelJournalSetup";
            panelJournalSetup.Size = new System.Drawing.Size(321, 373);
            panelJournalSetup.TabIndex = 6;
            // 
            // _gridLabel
            // 
            this._gridLabel.AutoSize = true;
            this._gridLabel.Location = new System.Drawing.Point(13, 13);
            this._gridLabel.Name = "_gridLabel";
            this._gridLabel.Size = new System.Drawing.Size(49, 13);
            this._gridLabel.TabIndex = 1;
            this._gridLabel.Text = "Journals:";
            // 
            // _closeButton
            // 
            this._closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._closeButton.CausesValidation = false;
            this._closeButton.Location = new System.Drawing.Point(234, 346);
            this._closeButton.Name = "_closeButton";
            this._closeButton.Size = new System.Drawing.Size(75, 23);
            this._closeButton.TabIndex = 5;
            this._closeButton.Text = "&Close";
            this._closeButton.UseVisualStyleBackColor = true;
            this._closeButton.Click += new System.EventHandler(this.CloseButton_Click);
            // 
            // _gridControl
            // 
            this._gridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            gridLevelNode1.RelationName = "Level1";
            gridLevelNode2.RelationName = "Level2";
            gridLevelNode3.RelationName = "Level3";
            gridLevelNode4.RelationName = "Level4";
            gridLevelNode5.RelationName = "Level5";
            this._gridControl.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1,
            gridLevelNode2,
            gridLevelNode3,
            gridLevelNode4,
            gridLevelNode5});
            this._gridControl.Location = new System.Drawing.Point(12, 33);
            this._gridControl.MainView = this._gridView;
            this._gridControl.Name = "_gridControl";
            this._gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._abbreviationTextEdit,
            this._descriptionTextEdit});
            this._gridControl.Size = new System.Drawing.Size(300, 307);
            this._gridControl.TabIndex = 0;
            this._gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
            // 
            // _gridView
            // 
            this._gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._abbreviationColumn,
            this._descriptionColumn});
            this._gridView.GridControl = this._gridControl;
            this._gridView.Name = "_gridView";
            this._gridView.OptionsCustomization.AllowColumnMoving = false;
            this._gridView.OptionsCustomization.AllowFilter = false;
            this._gridView.OptionsCustomization.AllowGroup = false;
            this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._gridView.OptionsCustomization.AllowSort = false;
            this._gridView.OptionsDetail.AllowZoomDetail = false;
            this._gridView.OptionsDetail.EnableMasterViewMode = false;
            this._gridView.OptionsDetail.ShowDetailTabs = false;
            this._gridView.OptionsFind.AllowFindPanel = false;
            this._gridView.OptionsMenu.EnableColumnMenu = false;
            this._gridView.OptionsMenu.EnableFooterMenu = false;
            this._gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this._gridView.OptionsView.AllowHtmlDrawHeaders = true;
            this._gridView.OptionsView.ShowGroupPanel = false;
            this._gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this._abbreviationColumn, DevExpress.Data.ColumnSortOrder.Ascending)});
            this._gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.Grid_FocusedRowChanged);
            this._gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.Grid_CellValueChanged);
            this._gridView.InvalidRowException += new DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventHandler(this.Grid_InvalidRowException);
            this._gridView.ValidateRow += new DevExpress.XtraGrid.Views.Base.ValidateRowEventHandler(this.Grid_ValidateRow);
            this._gridView.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.Grid_ValidatingEditor);
            this._gridView.InvalidValueException += new DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler(this.Grid_InvalidValueException);
            // 
            // _abbreviationColumn
            // 
            this._abbreviationColumn.Caption = "<color=red>*</color>Abbreviation";
            this._abbreviationColumn.ColumnEdit = this._abbreviationTextEdit;
            this._abbreviationColumn.FieldName = "Abbreviation";
            this._abbreviationColumn.Name = "_abbreviationColumn";
            this._abbreviationColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this._abbreviationColumn.Visible = true;
            this._abbreviationColumn.VisibleIndex = 0;
            // 
            // _abbreviationTextEdit
            // 
            this._abbreviationTextEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this._abbreviationTextEdit.AutoHeight = false;
            this._abbreviationTextEdit.MaxLength = 3;
            this._abbreviationTextEdit.Name = "_abbreviationTextEdit";
            this._abbreviationTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.TextEdit_ParseEditValue);
            // 
            // _descriptionColumn
            // 
            this._descriptionColumn.Caption = "<color=red>*</color>Name";
            this._descriptionColumn.ColumnEdit = this._descriptionTextEdit;
            this._descriptionColumn.FieldName = "Name";
            this._descriptionColumn.Name = "_descriptionColumn";
            this._descriptionColumn.Visible = true;
            this._descriptionColumn.VisibleIndex = 1;
            // 
            // _descriptionTextEdit
            // 
            this._descriptionTextEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this._descriptionTextEdit.AutoHeight = false;
            this._descriptionTextEdit.MaxLength = 50;
            this._descriptionTextEdit.Name = "_descriptionTextEdit";
            this._descriptionTextEdit.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.TextEdit_ParseEditValue);
            // 
            // _deleteButton
            // 
            this._deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._deleteButton.CausesValidation = false;
            this._deleteButton.FlatAppearance.BorderSize = 0;
            this._deleteButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._deleteButton.Image = App.Resources.Resources.delete_red_16;
            this._deleteButton.Location = new System.Drawing.Point(246, 4);
            this._deleteButton.Name = "_deleteButton";
            this._deleteButton.Size = new System.Drawing.Size(64, 23);
            this._deleteButton.TabIndex = 4;
            this._deleteButton.Text = "&Delete";
            this._deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._deleteButton.UseVisualStyleBackColor = true;
            this._deleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // _newButton
            // 
            this._newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._newButton.FlatAppearance.BorderSize = 0;
            this._newButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._newButton.Image = App.Resources.Resources.new_16;
            this._newButton.Location = new System.Drawing.Point(190, 4);
            this._newButton.Name = "_newButton";
            this._newButton.Size = new System.Drawing.Size(55, 23);
            this._newButton.TabIndex = 2;
            this._newButton.Text = "&New";
            this._newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this._newButton.UseVisualStyleBackColor = true;
            this._newButton.Click += new System.EventHandler(this.NewButton_Click);
            // 
            // WriteupJournalTypesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.ClientSize = new System.Drawing.Size(324, 375);
            this.Controls.Add(panelJournalSetup);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(340, 413);
            this.Name = "WriteupJournalTypesView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Journals Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form_Closing);
            this.Load += new System.EventHandler(this.Form_Load);
            panelJournalSetup.ResumeLayout(false);
            panelJournalSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._abbreviationTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._descriptionTextEdit)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
