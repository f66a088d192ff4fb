/*
 * Handles the DevExpress grid events for the group grid and the subgroup grid on the group
 * classifications form. Each handler reads the row's view model through grid extension methods and
 * passes it to the presenter, which validates, initializes, saves or decides whether a cell may be
 * edited. The handlers then apply the results to the grid as column errors, editor error text or a
 * closed editor. While the shared _checkingForUnsavedWork flag is set, invalid value and row
 * exceptions are ignored and subgroup editor values are rejected.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using LanteLio;
using DevExpress.Data;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.UI.ExtensionMethods;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
    public partial class GroupClassificationsView : Form, IGroupClassificationsView
    {

        #region Group Grid

        /// <summary>
        /// Runs when the group grid leaves a row. The presenter validates the GroupViewModel at
        /// that row, and each message it returns becomes an error on the matching column.
        /// </summary>
        private void GroupGrid_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            try
            {
                var group = _groupGrid.MainGridView().GetGroup(e.RowHandle);
                if (group == null)
                {
                    // If no group can be read at the handle, the row is blocked instead of being
                    // validated.
                    e.Valid = false;
                    return;
                }

                var result = _presenter.ValidateGroup(group);

                // Combining with the incoming e.Valid means a row already marked invalid stays
                // invalid even if the presenter accepts it.
                e.Valid = e.Valid && result.IsValid;

                var gridView = _groupGrid.MainGridView();
                GridColumnCollection columns = gridView.Columns;
                foreach (var fieldMessage in result.Messages)
                {
                    // If a message's Field matches no column field name, it is dropped and shows
                    // nowhere.
                    GridColumn column = columns.ColumnByFieldName(fieldMessage.Field);
                    if (column != null)
                    {
                        gridView.SetColumnError(column, fieldMessage.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                // Any exception is traced and shown to the user, and the row is rejected so it
                // cannot be left in an unknown state.
                e.Valid = false;
            }
        }

        private void GroupGrid_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // While unsaved work is being checked, a bad cell value is discarded silently.
            // Otherwise the grid shows its error.
            e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.Ignore : ExceptionMode.DisplayError;
        }

        private void GroupGrid_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // NoAction keeps the grid's own row message from appearing, so only the column errors
            // set in ValidateRow are shown.
            e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.Ignore : ExceptionMode.NoAction;
        }

        private void GroupGrid_RowUpdated(object sender, RowObjectEventArgs e)
        {
            GridView gridView = _groupGrid.MainGridView();

            // Commits the current row before the presenter saves it. If the row object is not a
            // GroupViewModel, the cast passes null.
            gridView.UpdateCurrentRow();
            _presenter.SaveNewGroup(e.Row as GroupViewModel);
        }

        #endregion

        #region SubGroup Grid

        /// <summary>
        /// Sets empty NullText on the editors of the SecondLevelIndex and Name columns, so empty
        /// cells in those columns show blank.
        /// </summary>
        private void InitializeSubGroupGrid()
        {
            GridColumnCollection columns = _subGroupGrid.MainGridView().Columns;
            GridColumn secondLevelIndexColumn = columns["SecondLevelIndex"];
            GridColumn m3OptionCodeColumn = columns["Name"];

            secondLevelIndexColumn.RealColumnEdit.NullText = "";
            m3OptionCodeColumn.RealColumnEdit.NullText = "";
        }

        private void SubGroupGrid_RowClicked(object sender, RowClickEventArgs e)
        {
            // Clicking the new-item row clears the current subgroup selection, so starting a new
            // entry leaves no old rows selected.
            if (_subGroupGrid.MainGridView().IsNewItemRow(e.RowHandle))
            {
                DeselectAllSubGroups();
            }
        }

        private void SubGroupGrid_InitNewRow(object sender, InitNewRowEventArgs e)
        {
            SubGroupViewModel subGroup = _subGroupGrid.MainGridView().GetSubGroup(e.RowHandle);
            // The presenter fills the defaults of the subgroup at the new row's handle.
            _presenter.InitializeNewSubGroup(subGroup);
        }

        private void SubGroupGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selection is copied into a list before the presenter receives it.
            var selectedSubGroups = _subGroupGrid.MainGridView().GetSelectedSubGroups().ToList();
            _presenter.SubGroupSelectionChanged(selectedSubGroups);
        }

        private void SubGroupGrid_ShowingEditor(object sender, CancelEventArgs e)
        {
            string columnName = _subGroupGrid.MainGridView().FocusedColumn.FieldName;
            var subGroup = _subGroupGrid.MainGridView().GetFocusedSubGroup();

            // The presenter decides editability for each subgroup and field name. Setting Cancel
            // stops the editor from opening.
            e.Cancel = !_presenter.CanEditSubGroup(subGroup, columnName);
        }

        private void SubGroupGrid_ShownEditor(object sender, EventArgs e)
        {
            var gridView = sender as GridView;
            // Events from any sender other than a GridView are ignored.
            if (gridView == null)
            {
                return;
            }

            string columnName = gridView.FocusedColumn.FieldName;
            // Only the RatioClass and M3OptionCode columns need extra editor setup. Any other
            // column opens its editor unchanged.
            switch (columnName)
            {
                case "RatioClass":
                    SubGroupGridRatioClassEditorShown(gridView);
                    break;
                case "M3OptionCode":
                    SubGroupGridM3OptionCodeShownEditor(gridView);
                    break;
            }
        }

        private void SubGroupGrid_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            try
            {
                // During the unsaved-work check, every edited value is rejected.
                // SubGroupGrid_InvalidValueException then ignores the rejection, so no message
                // appears.
                if (_checkingForUnsavedWork)
                {
                    e.Valid = false;
                    return;
                }

                GridView gridView = _subGroupGrid.MainGridView();
                string fieldName = gridView.FocusedColumn.FieldName;
                var value = e.Value;

                var subgroup = gridView.GetFocusedSubGroup();
                // The presenter checks the value the user typed, before it is written to the
                // subgroup.
                ValidationResult result = _presenter.ValidateSubGroupField(subgroup, fieldName, value);
                if (result.IsValid)
                {
                    GridColumn column = gridView.Columns[fieldName];
                    ErrorType columnErrorType = gridView.GetColumnErrorType(column);
                    // When the value is accepted, any column error left from an earlier failure is
                    // cleared.
                    if (columnErrorType != ErrorType.None)
                    {
                        gridView.SetColumnError(column, string.Empty, ErrorType.None);
                    }

                    e.Valid = true;
                    return;
                }

                // DisplayOnEditor marks the value invalid and shows all messages joined on the
                // editor. CancelEditor closes the editor. For any other action, e.Valid keeps the
                // value it came in with.
                if (ValidationAction.DisplayOnEditor == result.Action)
                {
                    e.Valid = result.IsValid;
                    e.ErrorText = result.AccumulateMessages();
                }

                if (ValidationAction.CancelEditor == result.Action)
                {
                    gridView.HideEditor();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                e.Valid = false;
            }
        }

        private void SubGroupGrid_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.Ignore : ExceptionMode.DisplayError;
        }

        private void SubGroupGrid_HiddenEditor(object sender, EventArgs e)
        {
            // Drops both editor clone references when an editor closes, so they are not reused by
            // the next editor session.
            _ratioClassLookUpEditClone = null;
            _m3OptionClone = null;
        }

        private void SubGroupGrid_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            var subGroup = _subGroupGrid.MainGridView().GetSubGroup(e.RowHandle);
            // Runs after a cell value is committed. The presenter receives the subgroup and the
            // changed field name.
            _presenter.SubGroupValueChanged(subGroup, e.Column.FieldName);
        }

        private void SubGroupGrid_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            try
            {
                // As in the group grid, if no subgroup can be read at the handle, the row is
                // blocked.
                var subgroup = _subGroupGrid.MainGridView().GetSubGroup(e.RowHandle);
                if (subgroup == null)
                {
                    e.Valid = false;
                    return;
                }

                // ValidateNewSubGroup is called for every row the grid validates, not only for new
                // ones.
                var result = _presenter.ValidateNewSubGroup(subgroup);

                // Unlike the group grid, this replaces the incoming e.Valid with the presenter's
                // result.
                e.Valid = result.IsValid;


                //Hack -- As Row Validated and Editor Validating are sometimes both called, we need to work around
                //it so row and column errors don't prevent Editor Validating events from firing.
                e.Valid = e.Valid && _subGroupGrid.MainGridView().ActiveEditor == null;


                var gridView = _subGroupGrid.MainGridView();
                GridColumnCollection columns = gridView.Columns;
                foreach (var fieldMessage in result.Messages)
                {
                    // Each message is shown as an error on its column when a column matches its
                    // field name.
                    GridColumn column = columns.ColumnByFieldName(fieldMessage.Field);
                    if (column != null)
                    {
                        gridView.SetColumnError(column, fieldMessage.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                e.Valid = false;
            }
        }

        private void SubGroupGrid_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // Same rule as the group grid: ignored during the unsaved-work check, otherwise no
            // grid message box.
            e.ExceptionMode = _checkingForUnsavedWork ? ExceptionMode.Ignore : ExceptionMode.NoAction;
        }

        #endregion
    }
}
