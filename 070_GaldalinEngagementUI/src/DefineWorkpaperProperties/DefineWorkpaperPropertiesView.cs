/*
 * A modal WinForms dialog that shows the workpapers to add in an editable DevExpress grid and
 * passes every user action and all validation to a presenter. The caller stores a presenter with
 * Attach, sets ViewModel, then calls DataBind before showing the form; every handler calls through
 * _presenter, so events fired before Attach throw. When an editor closes, the presenter validates
 * the field and writes errors into the row view model. The form then reads them back through the
 * row's string indexer or its Error property and hands them to the grid to display. ShowingEditor
 * rebinds the tab tree each time and controls when the file column is editable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Columns;
using Galdalin.Engagement.Infrastructure;
using Galdalin.CommonLibrary.ExceptionHandling.Postsharp;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    [ExceptionAspect()]
    public partial class DefineWorkpaperPropertiesView : System.Windows.Forms.Form, IDefineWorkpaperPropertiesView
    {
        #region Fields

        /// <summary>
        /// Set only by Attach and used by every grid and button handler.
        /// </summary>
        private IDefineWorkpaperPropertiesPresenter _presenter;
        /// <summary>
        /// Supplies form texts, column captions, both lookup lists and the grid rows; DataBind and
        /// DataBindTabLookUpEdit read it without null checks.
        /// </summary>
        private DefineWorkpaperPropertiesFormViewModel _viewModel;

        #endregion

        #region Constructor

        public DefineWorkpaperPropertiesView()
        {
            InitializeComponent();

            // this will set the view's icon to the application icon
            this.Icon = Properties.Resources.fensaTiaENGAGEMENT_icon;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Stores the presenter as given; call this before the form raises any events.
        /// </summary>
        public void Attach(IDefineWorkpaperPropertiesPresenter presenter)
        {
            _presenter = presenter;
        }

        /// <summary>
        /// Explicit interface member, so the unqualified ShowDialog call inside binds to
        /// Form.ShowDialog rather than recursing. It does nothing when the form is already visible
        /// or disabled, or when the process is not user-interactive.
        /// </summary>
        void IDefineWorkpaperPropertiesView.ShowDialog()
        {
            if (!this.Visible && this.Enabled && SystemInformation.UserInteractive)
                ShowDialog();
        }

        #endregion

        #region Properties

        public DefineWorkpaperPropertiesFormViewModel ViewModel { get { return _viewModel; } set { _viewModel = value; } }


        #endregion

        #region Databinding

        /// <summary>
        /// Clears the existing bindings first because WinForms throws when the same property is
        /// bound twice, so this can be called again. Captions are copied rather than bound, so they
        /// refresh only when this method runs again.
        /// </summary>
        public void DataBind()
        {
            // clear
            this.DataBindings.Clear();
            _instructionsLabel.DataBindings.Clear();
            _instructionsAdditionalLabel.DataBindings.Clear();
            _okButton.DataBindings.Clear();
            _cancelButton.DataBindings.Clear();
            _bulkEditButton.DataBindings.Clear();            

            // databind
            this.DataBindings.Add("Text", ViewModel, "FormTitle");
            _instructionsLabel.DataBindings.Add("Text", ViewModel, "Instructions");
            _instructionsAdditionalLabel.DataBindings.Add("Text", ViewModel, "InstructionsAdditional");
            _okButton.DataBindings.Add("Text", ViewModel, "OkButtonText");
            _cancelButton.DataBindings.Add("Text", ViewModel, "CancelButtonText");
            _bulkEditButton.DataBindings.Add("Text", ViewModel, "BulkEditButtonText");
            _bulkEditButton.DataBindings.Add("Enabled", ViewModel, "BulkEditEnabled");

            // tooltips
            _toolTip.SetToolTip(_bulkEditButton, "Bulk Edit ...");
            _toolTip.SetToolTip(_helpButton, "Help");

            // column captions
            _indexColumn.Caption = ViewModel.IndexColumnCaption;
            _nameColumn.Caption = ViewModel.NameColumnCaption;
            _tabColumn.Caption = ViewModel.TabLocationColumnCaption;
            _rollForwardColumn.Caption = ViewModel.RollForwardColumnCaption;
            _replaceFileWithColumn.Caption = ViewModel.ReplaceFileWithColumnCaption;

            // lookup editors
            DataBindTabLookUpEdit();
            // The roll forward cell stores the option's Id in the RollforwardId field and shows
            // its Description, the single column of the dropdown.
            _rollForwardLookupEdit.DataSource = ViewModel.RollForwardOptions;
            _rollForwardLookupEdit.DisplayMember = "Description";
            _rollForwardLookupEdit.ValueMember = "Id";
            _rollForwardLookupEdit.KeyMember = "Id";
            _rollForwardLookupEdit.Columns.Clear();
            _rollForwardLookupEdit.Columns.Add(new LookUpColumnInfo("Description", "Description"));

            // grid
            _gridControl.DataSource = ViewModel.WorkpapersToAdd;
        }

        #endregion

        #region Helpers

        public System.Windows.Forms.IWin32Window GetWin32Window()
        {
            return this;
        }

        public nint GetHandle()
        {
            return this.Handle;
        }

        public void Shutdown()
        {
            Close();
        }

        /// <summary>
        /// Collects the view models behind the selected row handles and skips any handle whose row
        /// is not a DefineWorkpaperViewModel. It returns an empty list when nothing is selected.
        /// </summary>
        public List<DefineWorkpaperViewModel> GetSelectedViewModels()
        {
            List<DefineWorkpaperViewModel> selectedWorkpapers = new List<DefineWorkpaperViewModel>();
            foreach (int rowHandle in _gridView.GetSelectedRows())
            {
                DefineWorkpaperViewModel rowWp = _gridView.GetRow(rowHandle) as DefineWorkpaperViewModel;
                if (rowWp != null) selectedWorkpapers.Add(rowWp);
            }
            return selectedWorkpapers;
        }

        /// <summary>
        /// Rebuilds the tab tree from ViewModel.Tabs. Setting DataSource to null first makes
        /// reassigning the same list rebind it. ParentId to Id links build the hierarchy, and
        /// ExpandAll opens every node. ShowingEditor calls this each time a tab cell is edited, so
        /// the editor reflects the current Tabs list.
        /// </summary>
        private void DataBindTabLookUpEdit()
        {
            // bind the combo
            _tabLookupEdit.DataSource = null;
            _tabLookupEdit.DataSource = ViewModel.Tabs;
            _tabLookupEdit.TreeList.ForceInitialize();
            _tabLookupEdit.TreeList.ParentFieldName = "ParentId";
            _tabLookupEdit.TreeList.KeyFieldName = "Id";
            _tabLookupEdit.TreeList.Columns.Clear();
            TreeListColumn indexCol = new TreeListColumn { Caption = ViewModel.TabLocationIndexCaption, FieldName = "Index", Visible = true, VisibleIndex = 0 };
            TreeListColumn nameCol = new TreeListColumn { Caption = ViewModel.TabLocationNameCaption, FieldName = "Name", Visible = true, VisibleIndex = 1 };
            _tabLookupEdit.TreeList.Columns.Add(indexCol);
            _tabLookupEdit.TreeList.Columns.Add(nameCol);
            _tabLookupEdit.TreeList.OptionsSelection.MultiSelect = false;
            _tabLookupEdit.TreeList.OptionsBehavior.CloseEditorOnLostFocus = true;
            _tabLookupEdit.TreeList.OptionsBehavior.ReadOnly = false;
            _tabLookupEdit.TreeList.OptionsView.ShowRoot = false;
            _tabLookupEdit.ImmediatePopup = true;
            // The tab cell cannot be cleared to null once a tab is chosen.
            _tabLookupEdit.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            _tabLookupEdit.ShowDropDown = ShowDropDown.SingleClick;
            _tabLookupEdit.ValidateOnEnterKey = true;
            _tabLookupEdit.DisplayMember = "DisplayText";
            _tabLookupEdit.ValueMember = "Id";
            _tabLookupEdit.KeyMember = "Id";

            // expand all nodes
            _tabLookupEdit.TreeList.ExpandAll();
        }

        #endregion

        #region Event Methods

        /// <summary>
        /// F1 goes to the same help as the help button.
        /// </summary>
        private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            HelpButton_Click(sender, hlpevent);
        }        

        private void HelpButton_Click(object eventSender, EventArgs eventArgs)
        {
            ChmHelper.DisplayContextHelp(this.Handle, 674);
        }
        
        /// <summary>
        /// Trims text typed into the index and name cells before the value reaches the row. For
        /// example, "  A1 " becomes "A1" and an all-space entry becomes an empty string.
        /// </summary>
        private void TextEdit_ParseEditValue(object sender, ConvertEditValueEventArgs e)
        {
            // if the user SPACEBAR'd out of the text box, or they only typed 
            // spaces and hit TAB, show them as blank in the editor, but when
            // inserting, don't insert them as blanks
            if (e.Value != null && e.Value is string)
            {
                string blanksToNulls = e.Value.ToString().Trim();
                e.Value = blanksToNulls;
            }
        }

        /// <summary>
        /// Runs when ValidateRow rejects a row. It refreshes the presenter's grid-error state and
        /// shows the row's Error text as the message; filter-row cells are ignored.
        /// </summary>
        private void GridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            if (_gridView.IsFilterRow(_gridView.FocusedRowHandle)) return;

            _presenter.UpdateViewModelForGridErrors(_gridView.HasColumnErrors);
            e.ExceptionMode = ExceptionMode.DisplayError;

            DefineWorkpaperViewModel selectedWorkpaper = FocusedSelectedWorkpaperViewModel();
            if (selectedWorkpaper == null) return;
            e.ErrorText = selectedWorkpaper.Error;
        }

        /// <summary>
        /// Runs when ValidatingEditor rejects a value. It shows the focused field's error, read
        /// through the row indexer with the key from ColumnToFieldName.
        /// </summary>
        private void GridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            if (_gridView.IsFilterRow(_gridView.FocusedRowHandle)) return;

            DefineWorkpaperViewModel selectedWorkpaper = FocusedSelectedWorkpaperViewModel();
            if (selectedWorkpaper == null) return;
            GridColumn col = _gridView.FocusedColumn;
            string fieldName = ColumnToFieldName(col);
            e.ErrorText = selectedWorkpaper[fieldName];
            e.ExceptionMode = ExceptionMode.DisplayError;
        }

        /// <summary>
        /// Clears any earlier error on the column, then lets the presenter validate the new value
        /// against the row. The editor passes only when that field's error is null or whitespace.
        /// </summary>
        private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (_gridView.IsFilterRow(_gridView.FocusedRowHandle)) return;

            GridColumn col = _gridView.FocusedColumn;
            _gridView.SetColumnError(col, string.Empty);
            string fieldName = ColumnToFieldName(col);

            var selectedWorkpaper = FocusedSelectedWorkpaperViewModel();
            if (selectedWorkpaper == null) return;

            _presenter.ValidateEntryField(selectedWorkpaper, fieldName, e.Value);
            e.Valid = string.IsNullOrWhiteSpace(selectedWorkpaper[fieldName]);
        }

        private DefineWorkpaperViewModel FocusedSelectedWorkpaperViewModel()
        {
            return _gridView.GetRow(_gridView.FocusedRowHandle) as DefineWorkpaperViewModel;
        }

        /// <summary>
        /// Whole-row check before the grid commits a row; the row is valid only when the presenter
        /// leaves its Error blank.
        /// </summary>
        private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var wp = _gridView.GetRow(e.RowHandle) as DefineWorkpaperViewModel;
            if (wp == null) return;

            _presenter.ValidateEntry(wp);
            e.Valid = string.IsNullOrWhiteSpace(wp.Error);
        }

        /// <summary>
        /// Maps a grid column to the key used by the row indexer and the presenter. These keys are
        /// not always the grid FieldName: the tab column maps to "TabLocation", not "Tab", and the
        /// roll forward column maps to "RollForward", not "RollforwardId". An unmatched or null
        /// column gives an empty string.
        /// </summary>
        private string ColumnToFieldName(GridColumn focusedColumn)
        {
            var fieldName = string.Empty;
            if (focusedColumn == _indexColumn) fieldName = "Index";
            if (focusedColumn == _nameColumn) fieldName = "Name";
            if (focusedColumn == _tabColumn) fieldName = "TabLocation";
            if (focusedColumn == _rollForwardColumn) fieldName = "RollForward";
            if (focusedColumn == _replaceFileWithColumn) fieldName = "ReplaceFileWith";
            if (focusedColumn == _overwrite) fieldName = "Overwrite";

            return fieldName;
        }

        private void GridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if (_gridView.IsFilterRow(_gridView.FocusedRowHandle)) return;

            var wp = _gridView.GetRow(_gridView.FocusedRowHandle) as DefineWorkpaperViewModel;
            if (wp == null) return;

            // Rebinds the tab tree just before its editor opens.
            if (_gridView.FocusedColumn == _tabColumn)
            {
                DataBindTabLookUpEdit();
            }

            // The file column opens only for rows whose roll forward is
            // ReplaceInRollForwardWithFile; otherwise the edit is cancelled.
            if (_gridView.FocusedColumn == _replaceFileWithColumn)
            {
                e.Cancel = true;

                // if the row's roll forward is already set to replace z'd file, we need to allow the edit
                if (wp.RollforwardId == RollForward.ReplaceInRollForwardWithFile)
                    e.Cancel = false;
            }
        }

        private void BulkEditButton_Click(object sender, EventArgs e)
        {
            _presenter.LaunchBulkEdit();
        }

        /// <summary>
        /// Asks the presenter for a file path for the focused row. A blank result means the dialog
        /// was dismissed, and nothing changes.
        /// </summary>
        private void ReplaceFileWith_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            int rowHandle = _gridView.FocusedRowHandle;
            var wp = _gridView.GetRow(rowHandle) as DefineWorkpaperViewModel;

            string selectedFilePath = _presenter.GetReplaceFileWithPath(wp);

            // if user cancelled or pressed escape on the open dialog, return
            if (string.IsNullOrWhiteSpace(selectedFilePath)) return;

            // set the Replace File With cell editing value to the selected file path
            _gridView.ShowEditor();
            _gridView.EditingValue = selectedFilePath;
            _gridView.PostEditor();
        }

        private void OKButton_Click(object sender, EventArgs e)
        {
            _presenter.AddFiles();
        }

        /// <summary>
        /// The grid-error state is refreshed before the filter-row check, so it also updates for
        /// filter-row edits. The changed field is then validated using e.Column rather than the
        /// focused column.
        /// </summary>
        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // update the view model's grid error state
            _presenter.UpdateViewModelForGridErrors(_gridView.HasColumnErrors);

            // don't try to validate filter row cells
            if (_gridView.IsFilterRow(_gridView.FocusedRowHandle)) return;

            int rowHandle = _gridView.FocusedRowHandle;
            var wp = _gridView.GetRow(rowHandle) as DefineWorkpaperViewModel;
            var fieldName = ColumnToFieldName(e.Column);
            _presenter.ValidateEntry(wp, fieldName);
        }

        private void GridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            // Passes only the count of selected rows; the presenter can read the rows themselves
            // through GetSelectedViewModels.
            _presenter.SelectionChanged(_gridView.SelectedRowsCount);
        }

        #endregion

    }
}
