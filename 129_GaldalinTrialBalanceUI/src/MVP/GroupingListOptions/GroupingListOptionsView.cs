/*
 * A dialog that lists grouping lists in an Infragistics UltraGrid bound to a DataView, and lets
 * the user create, rename, copy, delete, reorder, import and export them. Button clicks and grid
 * events are turned into calls on `_presenter`, which gets column indexes and DataRowViews and
 * decides what may be edited, whether an edit is valid, and how the data changes. Row order is
 * stored in the hidden Sequence column, and it is renumbered after every move, copy and delete. A
 * read-only flag set through SetReadOnlyMode disables the editing buttons and makes the key,
 * double-click and cell-update handlers return early. Every member wraps its body so that
 * exceptions go to an exception trace aspect and are rethrown; most event handlers also catch
 * inside that wrapper, trace the error and show an error box instead of letting it escape.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using PostSharp.Aspects;
using PostSharp.ImplementationDetails_10a9015c;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Models.GroupingListOptions;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.ExtensionMethods;
using Galdalin.TrialBalance.UI.MVP.GroupingListOptions.Common;
using Galdalin.TrialBalance.UI.MVP.IViews;

namespace Galdalin.TrialBalance.UI.MVP.GroupingListOptions
{
    [LanteLio.Overall]
    public class GroupingListOptionsView : GroupingListOptionsView_Base, IGroupingListOptionsView, IGenericBaseView<GroupingListOptionsPresenter>
    {
        #region Constants and Fields

        /// <summary>
        /// Form key passed with each text id to Localizer in LoadLocale, so every caption on this
        /// dialog is looked up under the same form.
        /// </summary>
        private const int FormId = 2000;

        /// <summary>
        /// Set only by SetReadOnlyMode; read by EnableDisableControls, the KeyDown, KeyPress,
        /// DoubleClickCell and AfterCellUpdate handlers, and passed to the presenter on close.
        /// </summary>
        private bool _isInReadOnlyMode;

        private string[] visualControls = new[] { "components","ToolTipMain","cmdDown","cmdUp","cmdRename","dtGL","lblDirection","frm_GPListName","cmd_Import","cmdExport","cmdDelete","cmdCopy","cmbCreateNew","CommonDialog1Open","cmd_Ok","commandButtonHelper1" };

        private System.Windows.Forms.ToolTip _toolTipMain;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The column order built in InitializeComponent fixes the cell indexes used throughout: 0
        /// GrpName, 1 UID, 6 Sequence, 9 M3IsSelected.
        /// </summary>
        private Infragistics.Win.UltraWinGrid.UltraGrid _groupingListGrid;
        private System.Windows.Forms.Button _closeButton;
        private System.Windows.Forms.Button _newButton;
        private System.Windows.Forms.Button _renameButton;
        private System.Windows.Forms.Button _createCopyButton;
        private System.Windows.Forms.Button _deleteButton;
        private System.Windows.Forms.Button _exportButton;
        private System.Windows.Forms.Button _upButton;
        private System.Windows.Forms.Button _importButton;
        private System.Windows.Forms.Button _downButton;
        private System.Windows.Forms.Label _dialogUsageDirectionLabel;
        private Infragistics.Win.Misc.UltraPanel ultraPanel1;
        #endregion Constants and Fields

        #region Constructors

        /// <summary>
        /// Builds all controls and wires every event handler through InitializeComponent; the grid
        /// has no data until GridDataSource is set.
        /// </summary>
        public GroupingListOptionsView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                // The exception is wrapped in a MethodExecutionArgs with no instance or arguments
                // and handed to the trace aspect's OnException, then rethrown unchanged; every
                // member in this class ends the same way.
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4372.OnException(eventArgs);
                throw;
            }
        }

        #endregion Constructors

        /// <summary>
        /// Deletions started by the grid itself are cancelled and its built-in confirmation is
        /// suppressed, so removing a grouping goes through DeleteRow and the presenter instead.
        /// </summary>
        private void GroupingListGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            try
            {
                e.DisplayPromptMsg = false;
                e.Cancel = true;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4373.OnException(eventArgs);
                throw;
            }
        }
        #region Properties

        /// <summary>
        /// Resolves the grid's active row by its index in the top-level Rows collection; with no
        /// active row the result is null, and callers that dereference it directly will then throw
        /// into their error handlers.
        /// </summary>
        private UltraGridRow ActiveRow
        {
            get
            {
                try
                {
                    return _groupingListGrid.ActiveRow != null ? _groupingListGrid.Rows[_groupingListGrid.ActiveRow.Index] : null;
                }
                catch (Exception ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = ex;
                    AspectGroup1.ExceptionTraceAspect4374.OnException(eventArgs);
                    throw;
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// The Close button is handled on its own here, because EnableDisableControls never changes
        /// it in either mode.
        /// </summary>
        public void EnableCloseButton(bool enable)
        {
            try
            {
                _closeButton.Enabled = enable;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4375.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Matches on the text of the UID cell (index 1), formatted with the invariant culture, so
        /// newId 42 matches a cell showing "42". Header and other non-data rows are skipped. The
        /// loop does not stop at a match, so if several rows match, the last one ends up active and
        /// in edit mode on its name cell.
        /// </summary>
        public void SetFocusNameCellInRowWithId(int newId)
        {
            try
            {
                foreach (UltraGridRow row in _groupingListGrid.Rows)
                {
                    if (!row.IsDataRow)
                    {
                        continue;
                    }

                    if (row.Cells[1].Text == newId.ToString(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        row.Activate();
                        row.Cells[0].Activate();
                        _groupingListGrid.PerformAction(UltraGridAction.EnterEditMode);
                    }
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4376.OnException(eventArgs);
                throw;
            }
        }
        public void EnableNewButton(bool enable)
        {
            try
            {
                _newButton.Enabled = enable;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4377.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// The getter returns null if the grid is bound to anything other than a DataView.
        /// </summary>
        public DataView GridDataSource
        {
            get
            {
                try
                {
                    return _groupingListGrid.DataSource as DataView;
                }
                catch (Exception ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = ex;
                    AspectGroup1.ExceptionTraceAspect4378.OnException(eventArgs);
                    throw;
                }
            }
            set
            {
                try
                {
                    // Passing true as the third argument keeps the designer layout and hides any
                    // data columns it does not define, so the column indexes used elsewhere stay
                    // valid. Selection is then restored from each row's Selected flag.
                    _groupingListGrid.SetDataBinding(value, null, true);
                    SetRowSelectedFromDataSource();
                }
                catch (Exception ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = ex;
                    AspectGroup1.ExceptionTraceAspect4379.OnException(eventArgs);
                    throw;
                }
            }
        }

        /// <summary>
        /// Stores the flag first, because EnableDisableControls reads it to choose which button
        /// state to apply.
        /// </summary>
        public void SetReadOnlyMode(bool isReadOnlyMode)
        {
            try
            {
                _isInReadOnlyMode = isReadOnlyMode;
                EnableDisableControls();
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4380.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Stored and returned as is by SelectedIdOnClose; this class only reads and writes it
        /// through that property.
        /// </summary>
        private int _selectedIdOnClosed;

        public int SelectedIdOnClose
        {
            get
            {
                try
                {
                    return _selectedIdOnClosed;
                }
                catch (Exception ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = ex;
                    AspectGroup1.ExceptionTraceAspect4381.OnException(eventArgs);
                    throw;
                }
            }

            set
            {
                try
                {
                    _selectedIdOnClosed = value;
                }
                catch (Exception ex)
                {
                    var eventArgs = new MethodExecutionArgs(null, null);
                    eventArgs.Exception = ex;
                    AspectGroup1.ExceptionTraceAspect4382.OnException(eventArgs);
                    throw;
                }
            }
        }

        /// <summary>
        /// Shows or hides the column at index 9, which in this layout is M3IsSelected (captioned
        /// "Sch. M-3"), not the hidden iM3Status column at index 7.
        /// </summary>
        public void SetGridM3StatusVisibility(bool showM3SelectedColumn)
        {
            try
            {
                UltraGridBand gridBand = _groupingListGrid.DisplayLayout.Bands[0];
                var iM3SelectedColumn = gridBand.Columns[9];
                iM3SelectedColumn.Hidden = !showM3SelectedColumn;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4383.OnException(eventArgs);
                throw;
            }
        }

        #region UI Events

        /// <summary>
        /// Order on load: localized texts replace the designer texts, Enter is mapped like Tab, the
        /// arrow images and icon are set, button states follow the read-only flag, row selection is
        /// restored from the data, and focus goes to the Close button so keystrokes do not start a
        /// grid edit.
        /// </summary>
        private void Form_Load(System.Object sender, System.EventArgs e)
        {
            try
            {
                LoadLocale();
                SetEnterKeyBehaviorSameAsTab();
                _upButton.Image = global::App.Resources.Resources.icoUP_ARROW_ICO.ToBitmap();
                _downButton.Image = global::App.Resources.Resources.icoDOWN_ARROW_ICO.ToBitmap();
                Icon = GlobalResources.MainIcon;

                EnableDisableControls();
                SetRowSelectedFromDataSource();
                _closeButton.Focus();
                _closeButton.Select();
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4384.OnException(eventArgs);
                throw;
            }
        }

        private void Form_Closing(System.Object sender, FormClosingEventArgs e)
        {
            try
            {
                try
                {
                    // With no active row, e.g. an empty grid, the presenter gets a null row view
                    // and leaves the selection on close unset.
                    // The read-only flag is passed along so that the presenter can decide whether
                    // pending changes are saved when the form closes.
                    _presenter.HandleFormClosed(ActiveRow.AsDataRowView(), _isInReadOnlyMode);
                }
                catch (Exception ex)
                {
                    // Presenter errors are reported here and not rethrown, so e.Cancel stays unset
                    // and the form still closes.
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4385.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// The presenter receives the whole bound DataView, since a new grouping is added to the
        /// list instead of changing an existing row.
        /// </summary>
        private void NewButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    _presenter.HandleNew(GridDataSource);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4386.OnException(eventArgs2);
                throw;
            }
        }
        /// <summary>
        /// Like New, the import gets the bound DataView so the presenter can add the imported
        /// grouping to the list.
        /// </summary>
        private void ImportButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    _presenter.HandleImport(GridDataSource);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4387.OnException(eventArgs2);
                throw;
            }
        }
        /// <summary>
        /// Close raises FormClosing, so the presenter's close handling in Form_Closing runs for
        /// this button as well.
        /// </summary>
        private void OKButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    Close();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4388.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Moves the active row one place up and then rewrites every Sequence value so the stored
        /// order matches the grid.
        /// </summary>
        private void UpButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    if (_groupingListGrid != null && _groupingListGrid.ActiveRow != null)
                    {
                        int index = _groupingListGrid.ActiveRow.Index;
                        // Index 0 is excluded, so the first row stays where it is; the Sequence
                        // values are still renumbered afterwards.
                        if (index > 0 && !(index > _groupingListGrid.Rows.Count))
                        {
                            _groupingListGrid.Rows.Move(_groupingListGrid.ActiveRow, index - 1);
                        }
                        _groupingListGrid.ActiveRowScrollRegion.ScrollRowIntoView(_groupingListGrid.ActiveRow);
                    }
                    ResetGroupingListSequences();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4389.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Moves the active row one place down, renumbers Sequence, and scrolls to the top when
        /// iRow is still 0.
        /// </summary>
        private void DownButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    if (_groupingListGrid == null)
                    {
                        return;
                    }

                    var iRow = 0;
                    if (_groupingListGrid.ActiveRow != null)
                    {
                        iRow = _groupingListGrid.ActiveRow.Index;
                        // With 5 rows the last index is 4, and 4 < 5 - 1 is false, so the last row
                        // is not moved.
                        if (iRow >= 0 && iRow < _groupingListGrid.Rows.Count - 1)
                        {
                            _groupingListGrid.Rows.Move(_groupingListGrid.ActiveRow, iRow + 1);
                        }
                        _groupingListGrid.ActiveRowScrollRegion.ScrollRowIntoView(_groupingListGrid.ActiveRow);
                    }
                    ResetGroupingListSequences();

                    // iRow keeps its initial 0 both when there is no active row and when the first
                    // row was the one moved down, and in both cases the view is scrolled back to
                    // the top.
                    if (iRow == 0)
                    {
                        _groupingListGrid.ActiveRowScrollRegion.Scroll(RowScrollAction.Top);
                        _groupingListGrid.ActiveRowScrollRegion.ScrollPosition = 0;
                    }
                    
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }

            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4390.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Only the active row is passed, so the export covers the single selected grouping.
        /// </summary>
        private void ExportButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    _presenter.HandleExport(ActiveRow.AsDataRowView());
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4391.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Rename does not open a dialog; it puts the active row's name cell into in-place edit
        /// mode.
        /// </summary>
        private void RenameButton_Click(System.Object eventSender, System.EventArgs eventArgs)
        {
            try
            {
                try
                {
                    ActiveNameCellAndPutInEditMode();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4392.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// The active row is selected before the presenter copies it. Sequence is then renumbered
        /// so any row the presenter added gets a position.
        /// </summary>
        private void CopyButton_Clicked(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    ActiveRow.Selected = true;
                    _presenter.HandleCopy(ActiveRow.AsDataRowView());
                    ResetGroupingListSequences();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4393.OnException(eventArgs2);
                throw;
            }
        }
        /// <summary>
        /// The button and the Delete key share DeleteRow, so both take the same path through the
        /// presenter.
        /// </summary>
        private void DeleteButton_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    DeleteRow();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4394.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// A read-only dialog ignores the Delete key altogether.
        /// </summary>
        private void GroupingListGrid_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            try
            {
                try
                {
                    if (_isInReadOnlyMode)
                    {
                        return;
                    }
                    var bInEditMode = false;
                    if (_groupingListGrid.ActiveCell != null)
                    {
                        bInEditMode = _groupingListGrid.ActiveCell.IsInEditMode;
                    }
                    // The row is deleted only when no cell is in edit mode, so pressing Delete
                    // while typing a name still edits the text.
                    if (eventArgs.KeyCode == System.Windows.Forms.Keys.Delete && _groupingListGrid.Rows.Count > 0 && !bInEditMode)
                    {
                        DeleteRow();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4395.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// When the dialog is editable, typing on a cell that is not being edited starts an edit
        /// with the typed character.
        /// </summary>
        private void GroupingListGrid_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                try
                {
                    if (_isInReadOnlyMode)
                    {
                        return;
                    }

                    HandleWriteModeInKeyPress(e);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4396.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// In read-only mode a double-click does nothing, so no edit can start this way.
        /// </summary>
        private void GroupingListGrid_DoubleClickCell(object sender, DoubleClickCellEventArgs e)
        {
            try
            {
                try
                {
                    if (_isInReadOnlyMode)
                    {
                        return;
                    }

                    HandleWriteModeInDoubleClickCell(e);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4397.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Runs before every edit, whether it comes from a double-click, a keypress, Rename or
        /// SetFocusNameCellInRowWithId, so the presenter can veto any of them.
        /// </summary>
        private void GroupingListGrid_BeforeBeginEdit(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                try
                {
                    HandleGridBeforeBeginEdit(e);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4398.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Each committed cell change is sent to the presenter with its column index. Non-data rows
        /// and read-only mode are skipped, so changes made on a read-only dialog are not forwarded.
        /// </summary>
        private void GroupingListGrid_AfterCellUpdate(object sender, CellEventArgs e)
        {
            try
            {
                try
                {
                    var updatedRow = e.Cell.Row;
                    if (updatedRow.IsDataRow && !_isInReadOnlyMode)
                    {
                        _presenter.HandleCellChanged(e.Cell.Column.Index, updatedRow.AsDataRowView());
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4399.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Decides on leaving edit mode whether the typed value is kept, rejected, or reverted.
        /// </summary>
        private void GroupingListGrid_BeforeExitEdit(object sender, BeforeExitEditModeEventArgs e)
        {
            try
            {
                try
                {
                    var editingCell = _groupingListGrid.ActiveCell;
                    // A forced exit cannot be cancelled, so the pending text is discarded without
                    // asking the presenter.
                    if (e.ForceExit)
                    {
                        editingCell.CancelUpdate();
                        return;
                    }

                    // When the user cancels the edit, for example with Escape, the presenter is
                    // told about the cancelled column and row.
                    if (e.CancellingEditOperation)
                    {
                        _presenter.CancelEdit(editingCell.Column.Index, ActiveRow.AsDataRowView());
                        return;
                    }

                    // The presenter checks the raw editor text; if it is not valid, e.Cancel keeps
                    // the cell in edit mode so the user can correct it.
                    var editedDataString = editingCell.Text;
                    var success = _presenter.AreCellChangesValid(editingCell.Column.Index, editedDataString, ActiveRow.AsDataRowView());
                    e.Cancel = !success;
                    // For UID (index 1), an invalid value does not trap the user: edit mode ends
                    // and the old value comes back. For example, an ID the presenter rejects
                    // reverts to the previous number.
                    if (e.Cancel && editingCell.Column.Index == 1)
                    {
                        e.Cancel = false;
                        editingCell.CancelUpdate();
                    }
                    // The M3IsSelected column (index 9) also reverts instead of staying in edit
                    // mode when the presenter rejects the change.
                    if (e.Cancel && editingCell.Column.Index == 9)
                    {
                        e.Cancel = false;
                        editingCell.CancelUpdate();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4400.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// When the grid cannot convert the typed value, the original value is put back and edit
        /// mode ends, with no further prompt from this handler.
        /// </summary>
        private void GroupingListGrid_CellDataError(object sender, CellDataErrorEventArgs e)
        {
            try
            {
                e.RestoreOriginalValue = true;
                e.StayInEditMode = false;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4401.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Each change in the M3IsSelected column (index 9) commits the row at once, so the
        /// AfterCellUpdate handler passes a checkbox toggle to the presenter without waiting for
        /// the user to leave the row.
        /// </summary>
        private void GroupingListGrid_CellChange(object sender, CellEventArgs e)
        {
            try
            {
                try
                {
                    if (9 == e.Cell.Column.Index)
                    {
                        _groupingListGrid.PerformAction(UltraGridAction.CommitRow);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4402.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Sets editability just before a cell becomes active.
        /// </summary>
        private void GroupingListGrid_BeforeCellActive(object sender, CancelableCellEventArgs e)
        {
            try
            {
                try
                {
                    var column = e.Cell.Column;
                    var activation = Activation.AllowEdit;

                    if (!_presenter.CanEdit(e.Cell.Column.Index, e.Cell.Row.AsDataRowView()))
                    {
                        activation = Activation.NoEdit;
                    }
                    // CellActivation belongs to the whole column, so it is set again for each cell
                    // from the presenter's answer for that cell's row. Two rows in the same column
                    // can therefore differ in whether they can be edited.
                    column.CellActivation = activation;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
            }
            catch (Exception ex)
            {
                var eventArgs2 = new MethodExecutionArgs(null, null);
                eventArgs2.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4403.OnException(eventArgs2);
                throw;
            }
        }

        /// <summary>
        /// Clears every row-selector image, so the selector column shows no active, add-new or
        /// changed markers.
        /// </summary>
        private void GroupingListGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            try
            {
                e.Layout.RowSelectorImages.ActiveAndAddNewRowImage = null;
                e.Layout.RowSelectorImages.ActiveAndDataChangedImage = null;
                e.Layout.RowSelectorImages.ActiveRowImage = null;
                e.Layout.RowSelectorImages.AddNewRowImage = null;
                e.Layout.RowSelectorImages.DataChangedImage = null;
                e.Layout.RowSelectorImages.Tag = null;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4404.OnException(eventArgs);
                throw;
            }
        }
        /// <summary>
        /// Copies the Tab mapping's action and state conditions to the Return key, so Enter moves
        /// through cells the same way Tab does. If no Tab mapping exists, Enter is left unchanged.
        /// </summary>
        private void SetEnterKeyBehaviorSameAsTab()
        {
            try
            {
                var theTabKey = GridTabKeyActionMapping();
                if (theTabKey != null)
                {
                    var theEnterKey = new GridKeyActionMapping(Keys.Return, theTabKey.ActionCode, theTabKey.StateDisallowed, theTabKey.StateRequired, theTabKey.SpecialKeysDisallowed, theTabKey.SpecialKeysRequired);
                    _groupingListGrid.KeyActionMappings.Add(theEnterKey);
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4405.OnException(eventArgs);
                throw;
            }
        }
        /// <summary>
        /// Scans all mappings and keeps the last one for Tab; it returns null when there is none.
        /// </summary>
        private GridKeyActionMapping GridTabKeyActionMapping()
        {
            try
            {
                GridKeyActionMapping theTabKey = null;
                foreach (GridKeyActionMapping keyMap in _groupingListGrid.KeyActionMappings)
                {
                    if (Keys.Tab == keyMap.KeyCode)
                    {
                        theTabKey = keyMap;
                    }
                }
                return theTabKey;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4406.OnException(eventArgs);
                throw;
            }
        }
        /// <summary>
        /// Writes each row's 0-based position into the Sequence cell (index 6). Three rows get 0, 1
        /// and 2, in the order the grid shows them.
        /// </summary>
        private void ResetGroupingListSequences()
        {
            try
            {
                for (var index = 0; index <= _groupingListGrid.Rows.Count - 1; index++)
                {
                    var currentRow = _groupingListGrid.Rows[index];
                    currentRow.Cells[6].Value = index;
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4407.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// If the active cell is missing or in another column, the active row's name cell (index 0)
        /// is activated first, so the edit always opens on the name. With no active row, ActiveRow
        /// is null and this throws into the caller's handler.
        /// </summary>
        private void ActiveNameCellAndPutInEditMode()
        {
            try
            {
                var activeCell = _groupingListGrid.ActiveCell;
                if (activeCell == null || activeCell.Column.Index != 0)
                {
                    ActiveRow.Cells[0].Activate();
                }
                _groupingListGrid.PerformAction(UltraGridAction.EnterEditMode);
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4408.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// The double-clicked cell is made active and an edit is requested; if BeforeEnterEditMode
        /// vetoes it, the cell is not in edit mode and nothing more happens.
        /// </summary>
        private void HandleWriteModeInDoubleClickCell(DoubleClickCellEventArgs e)
        {
            try
            {
                _groupingListGrid.ActiveCell = e.Cell;
                _groupingListGrid.PerformAction(UltraGridAction.EnterEditMode);
                if (!_groupingListGrid.ActiveCell.IsInEditMode)
                {
                    return;
                }

                var editor = _groupingListGrid.ActiveCell.EditorResolved;
                // For the UID and name columns the whole text is selected, so the next keystroke
                // replaces the value instead of adding to it.
                if (e.Cell.Column.Index == 1)
                {
                    editor.SelectionStart = 0;
                    editor.SelectionLength = editor.TextLength + 1;
                }
                if (e.Cell.Column.Index == 0)
                {
                    editor.SelectionStart = 0;
                    editor.SelectionLength = editor.TextLength + 1;
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4409.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Cancels entry to edit mode when the presenter says the active cell's column cannot be
        /// edited for the active row.
        /// </summary>
        private void HandleGridBeforeBeginEdit(System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                e.Cancel = !_presenter.CanEdit(_groupingListGrid.ActiveCell.Column.Index, _groupingListGrid.ActiveRow.AsDataRowView());
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4410.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Selects each row whose data row reports "T" from GetRowIsSelected. Rows not flagged are
        /// left as they are rather than deselected. It runs after every rebinding and again on
        /// load.
        /// </summary>
        private void SetRowSelectedFromDataSource()
        {
            try
            {
                foreach (UltraGridRow row in _groupingListGrid.Rows)
                {
                    var showSchedMCount = row.AsDataRowView().Row.GetRowIsSelected();
                    if ("T" == showSchedMCount)
                    {
                        row.Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4411.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Read-only mode disables every editing and reordering button. Otherwise all of them are
        /// enabled, regardless of which row is active.
        /// </summary>
        private void EnableDisableControls()
        {
            try
            {
                if (_isInReadOnlyMode)
                {
                    _newButton.Enabled = false;
                    _renameButton.Enabled = false;
                    _createCopyButton.Enabled = false;
                    _deleteButton.Enabled = false;
                    _exportButton.Enabled = false;
                    _importButton.Enabled = false;
                    _upButton.Enabled = false;
                    _downButton.Enabled = false;
                    return;
                }

                _newButton.Enabled = true;
                _renameButton.Enabled = true;
                _createCopyButton.Enabled = true;
                _deleteButton.Enabled = true;
                _exportButton.Enabled = true;
                _importButton.Enabled = true;
                _upButton.Enabled = true;
                _downButton.Enabled = true;
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4412.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// The argument is the index the deleted row had. After removal the row that followed now
        /// sits at that index, so it becomes the new active row.
        /// </summary>
        private void ActivateNextRowAfterDelete(int row)
        {
            try
            {
                // An empty grid leaves nothing to activate.
                if (_groupingListGrid.Rows.Count <= 0)
                {
                }
                else if (_groupingListGrid.Rows.Count > row)
                {
                    _groupingListGrid.Rows[row].Selected = true;
                    _groupingListGrid.Rows[row].Activate();
                    _groupingListGrid.ActiveCell = _groupingListGrid.Rows[row].Cells[0];
                }
                else
                {
                    // When the deleted row was the last one, the new last row is chosen instead.
                    // For example, 4 rows with index 3 deleted leaves a count of 3, so 3 > 3 is
                    // false and index 2 is activated.
                    var lastRowIndex = _groupingListGrid.Rows.Count - 1;
                    var lastRow = _groupingListGrid.Rows[lastRowIndex];
                    lastRow.Selected = true;
                    lastRow.Activate();
                    lastRow.Cells[0].Activate();
                }
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4413.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Replaces the English designer captions and tooltips with texts looked up by FormId and
        /// numeric text ids.
        /// </summary>
        private void LoadLocale()
        {
            try
            {
                Text =Localizer.GetFormText(FormId,1610);
                _dialogUsageDirectionLabel.Text =Localizer.GetFormText(FormId,1620);
                _closeButton.Text =Localizer.GetFormText(FormId,1625);
                _newButton.Text =Localizer.GetFormText(FormId,1630);
                _renameButton.Text =Localizer.GetFormText(FormId,1635);
                _createCopyButton.Text =Localizer.GetFormText(FormId,1640);
                _deleteButton.Text =Localizer.GetFormText(FormId,1645);
                _exportButton.Text =Localizer.GetFormText(FormId,1650);
                _importButton.Text =Localizer.GetFormText(FormId,1655);
                #region Tooltips
                _toolTipMain.SetToolTip(_closeButton, Localizer.GetTooltipText(82));
                _toolTipMain.SetToolTip(_newButton, Localizer.GetTooltipText(83));
                _toolTipMain.SetToolTip(_renameButton, Localizer.GetTooltipText(91));
                _toolTipMain.SetToolTip(_createCopyButton, Localizer.GetTooltipText(92));
                _toolTipMain.SetToolTip(_deleteButton, Localizer.GetTooltipText(84));
                _toolTipMain.SetToolTip(_exportButton, Localizer.GetTooltipText(85));
                _toolTipMain.SetToolTip(_importButton, Localizer.GetTooltipText(1));
                _toolTipMain.SetToolTip(_upButton, Localizer.GetTooltipText(93));
                _toolTipMain.SetToolTip(_downButton, Localizer.GetTooltipText(94));
                #endregion Tooltips
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4414.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Turns a keystroke on a cell that is not being edited into an edit that starts with that
        /// character.
        /// </summary>
        private void HandleWriteModeInKeyPress(KeyPressEventArgs e)
        {
            try
            {
                var activeCell = _groupingListGrid.ActiveCell;
                if (activeCell == null)
                {
                    return;
                }

                if (activeCell.IsInEditMode)
                {
                    return;
                }

                // Tab, space, Enter and Escape never start an edit, so they keep their normal
                // navigation or toggle behaviour.
                if (!(e.KeyChar != '\t' && e.KeyChar != ' ' && e.KeyChar != '\r') || e.KeyChar == '\x1B')
                {
                    return;
                }

                _groupingListGrid.PerformAction(UltraGridAction.EnterEditMode);
                if (!activeCell.IsInEditMode)
                {
                    return;
                }

                // The existing text is selected before the typed character is inserted, so the
                // character replaces the whole value. Backspace on a cell whose full value is
                // selected clears it instead of inserting a control character.
                activeCell.SelectAll();
                var editor = activeCell.EditorResolved;
                if (e.KeyChar == '\b' && editor.SelectedText == activeCell.Value.ToString())
                {
                    editor.SelectedText = string.Empty;
                }
                else
                    editor.SelectedText = new string(e.KeyChar, 1);
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4415.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Deletes the active grouping through the presenter, then renumbers Sequence, moves the
        /// selection to a nearby row, and returns focus to the grid.
        /// </summary>
        private void DeleteRow()
        {
            try
            {
                // The index and row view are read before the delete, because the active row
                // changes once the presenter removes the data.
                var originalRow = ActiveRow.Index;
                var dataToDelete = ActiveRow.AsDataRowView();
                _presenter.HandleDelete(dataToDelete);
                ResetGroupingListSequences();
                ActivateNextRowAfterDelete(originalRow);
                _groupingListGrid.Focus();
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4416.OnException(eventArgs);
                throw;
            }
        }

        /// <summary>
        /// Factory that returns a new dialog with its controls built but no data bound yet.
        /// </summary>
        public static GroupingListOptionsView CreateInstance()
        {
            try
            {
                return new GroupingListOptionsView();
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4417.OnException(eventArgs);
                throw;
            }
        }
        /// <summary>
        /// Builds the form's controls and the grid's single band of ten columns. Their order sets
        /// the cell indexes used elsewhere, and six of the columns are hidden. The grid handlers
        /// and the form's Load and FormClosing handlers are wired here. GrpName allows 64
        /// characters, UID takes at most five digits through its mask and reverts invalid values,
        /// and UpdateMode.OnCellChange writes edits to the data when a cell changes.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            try
            {
                components = new System.ComponentModel.Container();
                System.Windows.Forms.Panel _panelGroupingListOptions;
                Infragistics.Win.Appearance _Appearance6;
                Infragistics.Win.UltraWinGrid.UltraGridBand _Band;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _GroupingListGridColumn_GroupingName;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _UID;
                Infragistics.Win.Appearance _Appearance7;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _iTax;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _bNoDelete;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _VendorTypeID;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _Selected;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _Sequence;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _iM3Status;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _iYear;
                Infragistics.Win.UltraWinGrid.UltraGridColumn _SchedM3SelectedColumns;
                _groupingListGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
                ultraPanel1 = new Infragistics.Win.Misc.UltraPanel();
                _newButton = new System.Windows.Forms.Button();
                _downButton = new System.Windows.Forms.Button();
                _closeButton = new System.Windows.Forms.Button();
                _upButton = new System.Windows.Forms.Button();
                _createCopyButton = new System.Windows.Forms.Button();
                _renameButton = new System.Windows.Forms.Button();
                _deleteButton = new System.Windows.Forms.Button();
                _exportButton = new System.Windows.Forms.Button();
                _importButton = new System.Windows.Forms.Button();
                _dialogUsageDirectionLabel = new System.Windows.Forms.Label();
                _toolTipMain = new System.Windows.Forms.ToolTip(components);
                _panelGroupingListOptions = new System.Windows.Forms.Panel();
                _panelGroupingListOptions.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize) _groupingListGrid).BeginInit();
                ultraPanel1.ClientArea.SuspendLayout();
                ultraPanel1.SuspendLayout();
                SuspendLayout();
                _panelGroupingListOptions.Controls.Add(_groupingListGrid);
                _panelGroupingListOptions.Controls.Add(ultraPanel1);
                _panelGroupingListOptions.Controls.Add(_dialogUsageDirectionLabel);
                _panelGroupingListOptions.Location = new System.Drawing.Point(1, 1);
                _panelGroupingListOptions.Name = "_panelGroupingListOptions";
                _panelGroupingListOptions.Size = new System.Drawing.Size(559, 277);
                _panelGroupingListOptions.TabIndex = 12;
                _Appearance6 = new Infragistics.Win.Appearance();
                _Appearance6.BackColor = System.Drawing.Color.White;
                _groupingListGrid.DisplayLayout.Appearance = _Appearance6;
                _groupingListGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
                _GroupingListGridColumn_GroupingName = new Infragistics.Win.UltraWinGrid.UltraGridColumn("GrpName");
                _GroupingListGridColumn_GroupingName.AutoSizeEdit = Infragistics.Win.DefaultableBoolean.True;
                _GroupingListGridColumn_GroupingName.AutoSizeMode = Infragistics.Win.UltraWinGrid.ColumnAutoSizeMode.AllRowsInBand;
                _GroupingListGridColumn_GroupingName.Header.Caption = "Name";
                _GroupingListGridColumn_GroupingName.Header.VisiblePosition = 0;
                _GroupingListGridColumn_GroupingName.MaskInput = "";
                _GroupingListGridColumn_GroupingName.MaxLength = 64;
                _GroupingListGridColumn_GroupingName.MinWidth = 240;
                _GroupingListGridColumn_GroupingName.Width = 269;
                _UID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("UID");
                _Appearance7 = new Infragistics.Win.Appearance();
                _Appearance7.TextHAlignAsString = "Right";
                _UID.CellAppearance = _Appearance7;
                _UID.Header.Caption = "ID";
                _UID.Header.VisiblePosition = 1;
                _UID.InvalidValueBehavior = Infragistics.Win.UltraWinGrid.InvalidValueBehavior.RevertValue;
                _UID.MaskInput = "nnnnn";
                _UID.MaxLength = 5;
                _UID.MinWidth = 40;
                _UID.PromptChar = ' ';
                _UID.Width = 44;
                _iTax = new Infragistics.Win.UltraWinGrid.UltraGridColumn("iTax");
                _iTax.Header.Caption = "TaxEntityNumber";
                _iTax.Header.VisiblePosition = 2;
                _iTax.Hidden = true;
                _bNoDelete = new Infragistics.Win.UltraWinGrid.UltraGridColumn("bNoDelete");
                _bNoDelete.Header.VisiblePosition = 3;
                _bNoDelete.Hidden = true;
                _VendorTypeID = new Infragistics.Win.UltraWinGrid.UltraGridColumn("VendorTypeID");
                _VendorTypeID.Header.VisiblePosition = 4;
                _VendorTypeID.Hidden = true;
                _Selected = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Selected");
                _Selected.Header.VisiblePosition = 5;
                _Selected.Hidden = true;
                _Sequence = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Sequence");
                _Sequence.Header.VisiblePosition = 6;
                _Sequence.Hidden = true;
                _iM3Status = new Infragistics.Win.UltraWinGrid.UltraGridColumn("iM3Status");
                _iM3Status.Header.VisiblePosition = 7;
                _iM3Status.Hidden = true;
                _iYear = new Infragistics.Win.UltraWinGrid.UltraGridColumn("iYear");
                _iYear.Header.VisiblePosition = 8;
                _iYear.Hidden = true;
                _SchedM3SelectedColumns = new Infragistics.Win.UltraWinGrid.UltraGridColumn("M3IsSelected");
                _SchedM3SelectedColumns.Header.Caption = "Sch. M-3";
                _SchedM3SelectedColumns.Header.CheckBoxAlignment = Infragistics.Win.UltraWinGrid.HeaderCheckBoxAlignment.Right;
                _SchedM3SelectedColumns.Header.VisiblePosition = 9;
                _SchedM3SelectedColumns.MinWidth = 71;
                _SchedM3SelectedColumns.Width = 87;
                _Band = new Infragistics.Win.UltraWinGrid.UltraGridBand("Table", -1);
                _Band.Columns.AddRange(new object[] {_GroupingListGridColumn_GroupingName, _UID, _iTax, _bNoDelete, _VendorTypeID, _Selected, _Sequence, _iM3Status, _iYear, _SchedM3SelectedColumns});
                _Band.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFree;
                _groupingListGrid.DisplayLayout.BandsSerializer.Add(_Band);
                _groupingListGrid.DisplayLayout.MaxColScrollRegions = 1;
                _groupingListGrid.DisplayLayout.MaxRowScrollRegions = 1;
                _groupingListGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
                _groupingListGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
                _groupingListGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
                _groupingListGrid.DisplayLayout.Override.FixedHeaderIndicator = Infragistics.Win.UltraWinGrid.FixedHeaderIndicator.Button;
                _groupingListGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
                _groupingListGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
                _groupingListGrid.DisplayLayout.UseFixedHeaders = true;
                _groupingListGrid.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
                _groupingListGrid.Location = new System.Drawing.Point(0, 0);
                _groupingListGrid.Name = "_groupingListGrid";
                _groupingListGrid.Size = new System.Drawing.Size(421, 239);
                _groupingListGrid.TabIndex = 8;
                _groupingListGrid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnCellChange;
                _groupingListGrid.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
                _groupingListGrid.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(GroupingListGrid_AfterCellUpdate);
                _groupingListGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(GroupingListGrid_InitializeLayout);
                _groupingListGrid.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(GroupingListGrid_CellChange);
                _groupingListGrid.BeforeCellActivate += new Infragistics.Win.UltraWinGrid.CancelableCellEventHandler(GroupingListGrid_BeforeCellActive);
                _groupingListGrid.BeforeEnterEditMode += new System.ComponentModel.CancelEventHandler(GroupingListGrid_BeforeBeginEdit);
                _groupingListGrid.BeforeExitEditMode += new Infragistics.Win.UltraWinGrid.BeforeExitEditModeEventHandler(GroupingListGrid_BeforeExitEdit);
                _groupingListGrid.BeforeRowsDeleted += new Infragistics.Win.UltraWinGrid.BeforeRowsDeletedEventHandler(GroupingListGrid_BeforeRowsDeleted);
                _groupingListGrid.CellDataError += new Infragistics.Win.UltraWinGrid.CellDataErrorEventHandler(GroupingListGrid_CellDataError);
                _groupingListGrid.DoubleClickCell += new Infragistics.Win.UltraWinGrid.DoubleClickCellEventHandler(GroupingListGrid_DoubleClickCell);
                _groupingListGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(GroupingListGrid_KeyDown);
                _groupingListGrid.KeyPress += new System.Windows.Forms.KeyPressEventHandler(GroupingListGrid_KeyPress);
                ultraPanel1.ClientArea.Controls.Add(_newButton);
                ultraPanel1.ClientArea.Controls.Add(_downButton);
                ultraPanel1.ClientArea.Controls.Add(_closeButton);
                ultraPanel1.ClientArea.Controls.Add(_upButton);
                ultraPanel1.ClientArea.Controls.Add(_createCopyButton);
                ultraPanel1.ClientArea.Controls.Add(_renameButton);
                ultraPanel1.ClientArea.Controls.Add(_deleteButton);
                ultraPanel1.ClientArea.Controls.Add(_exportButton);
                ultraPanel1.ClientArea.Controls.Add(_importButton);
                ultraPanel1.Location = new System.Drawing.Point(421, 0);
                ultraPanel1.Name = "ultraPanel1";
                ultraPanel1.Size = new System.Drawing.Size(133, 239);
                ultraPanel1.TabIndex = 11;
                _newButton.BackColor = System.Drawing.SystemColors.Control;
                _newButton.Cursor = System.Windows.Forms.Cursors.Default;
                _newButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _newButton.Location = new System.Drawing.Point(39, 45);
                _newButton.Name = "_newButton";
                _newButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _newButton.Size = new System.Drawing.Size(86, 25);
                _newButton.TabIndex = 2;
                _newButton.Text = "&New";
                _newButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_newButton, "Create New Grouping");
                _newButton.UseVisualStyleBackColor = false;
                _newButton.Click += new System.EventHandler(NewButton_Click);
                _downButton.BackColor = System.Drawing.SystemColors.Control;
                _downButton.Cursor = System.Windows.Forms.Cursors.Default;
                _downButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _downButton.Location = new System.Drawing.Point(3, 107);
                _downButton.Name = "_downButton";
                _downButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _downButton.Size = new System.Drawing.Size(30, 44);
                _downButton.TabIndex = 10;
                _downButton.TabStop = false;
                _downButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_downButton, "Move Grouping Down");
                _downButton.UseVisualStyleBackColor = false;
                _downButton.Click += new System.EventHandler(DownButton_Click);
                _closeButton.BackColor = System.Drawing.SystemColors.Control;
                _closeButton.Cursor = System.Windows.Forms.Cursors.Default;
                _closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _closeButton.Location = new System.Drawing.Point(39, 14);
                _closeButton.Name = "_closeButton";
                _closeButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _closeButton.Size = new System.Drawing.Size(86, 25);
                _closeButton.TabIndex = 1;
                _closeButton.Text = "Cl&ose";
                _closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_closeButton, "Close Window");
                _closeButton.UseVisualStyleBackColor = false;
                _closeButton.Click += new System.EventHandler(OKButton_Click);
                _upButton.BackColor = System.Drawing.SystemColors.Control;
                _upButton.Cursor = System.Windows.Forms.Cursors.Default;
                _upButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _upButton.Location = new System.Drawing.Point(3, 57);
                _upButton.Name = "_upButton";
                _upButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _upButton.Size = new System.Drawing.Size(30, 44);
                _upButton.TabIndex = 9;
                _upButton.TabStop = false;
                _upButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_upButton, "Move Grouping Up");
                _upButton.UseVisualStyleBackColor = false;
                _upButton.Click += new System.EventHandler(UpButton_Click);
                _createCopyButton.BackColor = System.Drawing.SystemColors.Control;
                _createCopyButton.Cursor = System.Windows.Forms.Cursors.Default;
                _createCopyButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _createCopyButton.Location = new System.Drawing.Point(39, 107);
                _createCopyButton.Name = "_createCopyButton";
                _createCopyButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _createCopyButton.Size = new System.Drawing.Size(86, 25);
                _createCopyButton.TabIndex = 4;
                _createCopyButton.Text = "&Create Copy";
                _createCopyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_createCopyButton, "Create A Copy Of This Grouping");
                _createCopyButton.UseVisualStyleBackColor = false;
                _createCopyButton.Click += new System.EventHandler(CopyButton_Clicked);
                _renameButton.BackColor = System.Drawing.SystemColors.Control;
                _renameButton.Cursor = System.Windows.Forms.Cursors.Default;
                _renameButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _renameButton.Location = new System.Drawing.Point(39, 76);
                _renameButton.Name = "_renameButton";
                _renameButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _renameButton.Size = new System.Drawing.Size(86, 25);
                _renameButton.TabIndex = 3;
                _renameButton.Text = "&Rename";
                _renameButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_renameButton, "Change the Grouping Name");
                _renameButton.UseVisualStyleBackColor = false;
                _renameButton.Click += new System.EventHandler(RenameButton_Click);
                _deleteButton.BackColor = System.Drawing.SystemColors.Control;
                _deleteButton.Cursor = System.Windows.Forms.Cursors.Default;
                _deleteButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _deleteButton.Location = new System.Drawing.Point(39, 138);
                _deleteButton.Name = "_deleteButton";
                _deleteButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _deleteButton.Size = new System.Drawing.Size(86, 25);
                _deleteButton.TabIndex = 5;
                _deleteButton.Text = "&Delete";
                _deleteButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_deleteButton, "Delete Grouping");
                _deleteButton.UseVisualStyleBackColor = false;
                _deleteButton.Click += new System.EventHandler(DeleteButton_Click);
                _exportButton.BackColor = System.Drawing.SystemColors.Control;
                _exportButton.Cursor = System.Windows.Forms.Cursors.Default;
                _exportButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _exportButton.Location = new System.Drawing.Point(39, 169);
                _exportButton.Name = "_exportButton";
                _exportButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _exportButton.Size = new System.Drawing.Size(86, 25);
                _exportButton.TabIndex = 6;
                _exportButton.Text = "E&xport";
                _exportButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_exportButton, "Export Grouping as Template");
                _exportButton.UseVisualStyleBackColor = false;
                _exportButton.Click += new System.EventHandler(ExportButton_Click);
                _importButton.BackColor = System.Drawing.SystemColors.Control;
                _importButton.Cursor = System.Windows.Forms.Cursors.Default;
                _importButton.ForeColor = System.Drawing.SystemColors.ControlText;
                _importButton.Location = new System.Drawing.Point(39, 200);
                _importButton.Name = "_importButton";
                _importButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _importButton.Size = new System.Drawing.Size(86, 25);
                _importButton.TabIndex = 7;
                _importButton.Text = "I&mport";
                _importButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
                _toolTipMain.SetToolTip(_importButton, "Import Grouping from Template");
                _importButton.UseVisualStyleBackColor = false;
                _importButton.Click += new System.EventHandler(ImportButton_Click);
                _dialogUsageDirectionLabel.BackColor = System.Drawing.SystemColors.Control;
                _dialogUsageDirectionLabel.Cursor = System.Windows.Forms.Cursors.Default;
                _dialogUsageDirectionLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
                _dialogUsageDirectionLabel.ForeColor = System.Drawing.SystemColors.ControlText;
                _dialogUsageDirectionLabel.Location = new System.Drawing.Point(-1, 242);
                _dialogUsageDirectionLabel.Name = "_dialogUsageDirectionLabel";
                _dialogUsageDirectionLabel.RightToLeft = System.Windows.Forms.RightToLeft.No;
                _dialogUsageDirectionLabel.Size = new System.Drawing.Size(556, 30);
                _dialogUsageDirectionLabel.TabIndex = 11;
                _dialogUsageDirectionLabel.Text = "To select a standard tax grouping list, click on the Import button and navigate to the Tax folder.";
                _dialogUsageDirectionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                AutoScaleDimensions = new System.Drawing.SizeF(96.0F, 96.0F);
                AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                AutoSize = true;
                AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
                BackColor = System.Drawing.SystemColors.Control;
                ClientSize = new System.Drawing.Size(557, 275);
                Controls.Add(_panelGroupingListOptions);
                Cursor = System.Windows.Forms.Cursors.Default;
                Location = new System.Drawing.Point(353, 458);
                MaximizeBox = false;
                MinimizeBox = false;
                MinimumSize = new System.Drawing.Size(525, 275);
                Name = "GroupingListOptionsView";
                RightToLeft = System.Windows.Forms.RightToLeft.No;
                ShowInTaskbar = false;
                SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                Text = "Grouping List Options";
                FormClosing += new System.Windows.Forms.FormClosingEventHandler(Form_Closing);
                Load += new System.EventHandler(Form_Load);
                _panelGroupingListOptions.ResumeLayout(false);
                ((System.ComponentModel.ISupportInitialize) _groupingListGrid).EndInit();
                ultraPanel1.ClientArea.ResumeLayout(false);
                ultraPanel1.ResumeLayout(false);
                ResumeLayout(false);
            }
            catch (Exception ex)
            {
                var eventArgs = new MethodExecutionArgs(null, null);
                eventArgs.Exception = ex;
                AspectGroup1.ExceptionTraceAspect4418.OnException(eventArgs);
                throw;
            }
        }

        #endregion UI Events
    }
}
