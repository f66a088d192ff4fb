/*
 * Manages the ordered list of fund types in a grid, with New, Delete, Move Up and Move Down
 * buttons. RefreshControl must run before any button is used, because it takes the shared data
 * helper from the parent FundsSetupView and binds the grid to its FundTypeTable. Each button
 * handler first does nothing when no trial balance is loaded (TrialBalanceIntId of 0) or when
 * CancelForUnsavedWork says the user wants to keep editing. Delete refuses fund types still linked
 * to funds or sub-types. The move handlers swap sequences, save both rows and accept changes while
 * grid sorting is suspended; every method logs exceptions and rethrows them.
 */
using DevExpress.Utils;
using Galdalin.CommonLibrary;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using Infrastructure = Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.UserControls
{
    public partial class FundTypeControl : UserControl
    {
        #region Member variables

        // Form identifier for the localized Fund Types text
        private const Int32 FormId = 6700;

        // Data helper for this form
        private Helpers.DataHelper _dataHelper;

        #endregion


        #region Constructors
        /// <summary>
        /// InitializeComponent must come first, since it creates the grid and the description label
        /// that the next lines and LoadLocale use; a failure is logged and rethrown, so the control
        /// is never built half-initialized.
        /// </summary>
        public FundTypeControl()
        {
            try
            {

                InitializeComponent();
                _fundTypeGrid.Name = "Fund Type";
                // With this setting the grid still validates on leaving, but focus may move away
                // even when its data is invalid.
                _fundTypeGrid.AutoValidate = AutoValidate.EnableAllowFocusChange;

                // Load localized text
                LoadLocale();
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }
        #endregion


        #region Localization functions

        /// <summary>
        /// Replaces the designer's English description text with the localized string for this
        /// form's identifier.
        /// </summary>
        private void LoadLocale()
        {
            // Set the localized text for the form
            try
            {
                _descriptionLabel.Text = Infrastructure.Localizer.GetFormText(FormId, 4030);
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }

        #endregion


        #region Toggling fields on and off

        /// <summary>
        /// Toggle all of the fields on or off
        /// </summary>
        public void EnableDisable(bool enabled)
        {
            try
            {
                // Disabling also makes the grid read-only and removes its new item row, so no fund
                // type can be added by typing into the grid.
                _newButton.Enabled = enabled;
                _deleteButton.Enabled = enabled;
                _moveUpButton.Enabled = enabled;
                _moveDownButton.Enabled = enabled;
                _fundTypeGrid.GridView.OptionsBehavior.Editable = enabled;
                _fundTypeGrid.GridView.OptionsView.NewItemRowPosition =
                    enabled ? DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom : DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.None;
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }
        #endregion


        #region Refresh tab control

        /// <summary>
        /// Reset the DataSource for the grid
        /// </summary>
        public void RefreshControl()
        {
            try
            {
                // The control must be hosted on a FundsSetupView; otherwise the cast gives null
                // and reading DataHelper throws, which is logged and rethrown.
                _dataHelper = (this.ParentForm as MVP.Views.FundsSetupView).DataHelper;
                _fundTypeGrid.DataSource = _dataHelper.FundTypeTable;
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }
        #endregion


        #region Handle UI generated events

        /// <summary>
        /// The empty first branch is a deliberate no-op for when no trial balance is loaded or the
        /// user chose to stay on unsaved edits. A fund type is deleted only if no fund and no fund
        /// sub-type refers to it and the user confirms.
        /// </summary>
        private void DeleteButton_Click(object sender, EventArgs e)
        {
            try
            {

                if (_dataHelper.TrialBalanceIntId == 0 || CancelForUnsavedWork())
                {
                }
                else if (_fundTypeGrid.FocusedRow != null)
                {
                    // Check if we have a Fund assigned to this Fund Type
                    DataRow fundTypeRow = _fundTypeGrid.FocusedRow;
                    // Field<Int32> needs a non-null FundTypeIntID in the focused row, since it
                    // cannot convert DBNull to Int32.
                    Int32 fundTypeIntID = fundTypeRow.Field<Int32>(Helpers.GridHelper.ColumnName.FundTypeIntID.ToString());

                    // The filter is built from the key, so a fund type with key 5 is checked with
                    // "FundTypeIntID=5" against the fund table and then the sub-type table.
                    if (_dataHelper.DoesValueExist(_dataHelper.FundTable,
                                                         "FundTypeIntID=" + fundTypeIntID.ToString()))
                    {
                        MessageBox.Show(TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.ItemStillLinked),
                                        TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.TrialBalance),
                                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                    }
                    else
                    {
                        if (_dataHelper.DoesValueExist(_dataHelper.FundSubTypeTable,
                                                              "FundTypeIntID=" + fundTypeIntID.ToString()))
                        {
                            MessageBox.Show(TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.ItemStillLinked),
                                            TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.TrialBalance),
                                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);

                        }
                        else
                        {
                            if (MessageBox.Show(TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.DeleteFundType),
                                        TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.TrialBalance),
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Stop,
                                        MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                            {
                                // The row is marked deleted locally only when the store reports
                                // exactly one affected row; any other result leaves it in the
                                // grid.
                                if (_dataHelper.Delete(fundTypeRow, "Fund Type") == 1)
                                {
                                    fundTypeRow.Delete();
                                }
                            }
                        }

                        // Prevent sorting
                        _fundTypeGrid.GridView.BeginSort();
                        // AcceptChanges removes the deleted row from the table for good. BeginSort
                        // and EndSort around it hold back grid re-sorting until the table is
                        // settled.
                        _dataHelper.FundTypeTable.AcceptChanges();
                        _fundTypeGrid.GridView.EndSort();
                    }
                }

            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }


        private void MoveUpButton_Click(object sender, EventArgs e)
        {
            try
            {
                // The new item row is excluded because it has no stored sequence to swap.
                if (_dataHelper.TrialBalanceIntId == 0 || _fundTypeGrid.FocusedRow == null ||
                    _fundTypeGrid.GridView.IsNewItemRow(_fundTypeGrid.GridView.FocusedRowHandle) ||
                    CancelForUnsavedWork())
                {
                }
                else
                {
                    // Get the data row from the grid
                    Object fundSubTypeIndexValue = _fundTypeGrid.FocusedRow[Helpers.GridHelper.ColumnName.FundTypeIndex.ToString()];
                    // Handle 0 is the top row and cannot move up; a DBNull index gives an empty
                    // string from ToString, so unsaved rows are skipped too.
                    if (_fundTypeGrid.GridView.FocusedRowHandle > 0 && !String.IsNullOrEmpty(fundSubTypeIndexValue.ToString()))
                    {
                        DataRow dataRowThis = _fundTypeGrid.FocusedRow;
                        // The row above is found by visible handle, so with focus on handle 3 the
                        // swap is with handle 2.
                        DataRow dataRowLast = _fundTypeGrid.GridView.GetDataRow(_fundTypeGrid.GridView.FocusedRowHandle - 1);

                        // Prevent sorting
                        _fundTypeGrid.GridView.BeginSort();

                        // Move up one line
                        _dataHelper.SwapDataSequences(dataRowThis, dataRowLast);
                        // Both rows are written back after the swap so the stored order stays
                        // consistent; AcceptChanges then clears their modified state.
                        _dataHelper.Update(dataRowThis, "Fund Type");
                        _dataHelper.Update(dataRowLast, "Fund Type");
                        _dataHelper.FundTypeTable.AcceptChanges();

                        // Unprevent sorting
                        _fundTypeGrid.GridView.EndSort();
                    }
                    // Keeps the focused row scrolled into view whether or not a move took place.
                    _fundTypeGrid.GridView.MakeRowVisible(_fundTypeGrid.GridView.FocusedRowHandle, false);
                }
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }


        private void MoveDownButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_dataHelper.TrialBalanceIntId == 0 || _fundTypeGrid.FocusedRow == null ||
                    _fundTypeGrid.GridView.IsNewItemRow(_fundTypeGrid.GridView.FocusedRowHandle) ||
                    CancelForUnsavedWork())
                {
                }
                else
                {
                    // Get the data row from the grid
                    Object fundSubTypeIndexValue = _fundTypeGrid.FocusedRow[Helpers.GridHelper.ColumnName.FundTypeIndex.ToString()];
                    // The last row cannot move down: with 5 rows, handles run 0 to 4, and handle 4
                    // fails the check because 4 is not less than 4.
                    if (_fundTypeGrid.GridView.FocusedRowHandle < _fundTypeGrid.GridView.DataRowCount - 1 &&
                        !String.IsNullOrEmpty(fundSubTypeIndexValue.ToString()))
                    {
                        DataRow dataRowThis = _fundTypeGrid.FocusedRow;
                        DataRow dataRowNext = _fundTypeGrid.GridView.GetDataRow(_fundTypeGrid.GridView.FocusedRowHandle + 1);

                        // Prevent sorting
                        _fundTypeGrid.GridView.BeginSort();

                        // Move down one line
                        _dataHelper.SwapDataSequences(dataRowThis, dataRowNext);
                        _dataHelper.Update(dataRowThis, "Fund Type");
                        _dataHelper.Update(dataRowNext, "Fund Type");
                        _dataHelper.FundTypeTable.AcceptChanges();

                        // Unprevent sorting
                        _fundTypeGrid.GridView.EndSort();
                    }
                    _fundTypeGrid.GridView.MakeRowVisible(_fundTypeGrid.GridView.FocusedRowHandle, false);
                }
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }


        /// <summary>
        /// Moves focus into the grid's new item row at the index column and selects only that row,
        /// so typing starts a new fund type.
        /// </summary>
        private void NewButton_Click(object sender, EventArgs e)
        {
            try
            {
                if (_dataHelper.TrialBalanceIntId == 0 || CancelForUnsavedWork())
                {
                }
                else
                {
                    _fundTypeGrid.GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
                    _fundTypeGrid.GridView.FocusedColumn = _fundTypeGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundTypeIndex.ToString()];
                    _fundTypeGrid.GridView.ClearSelection();
                    _fundTypeGrid.GridView.SelectRow(DevExpress.XtraGrid.GridControl.NewItemRowHandle);
                    _fundTypeGrid.Focus();
                }
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }
        #endregion


        #region Private functions

        /// <summary>
        /// Returns true when the user wants to stay and fix the grid data, and false to go on, in
        /// which case any pending edit on the focused row is discarded.
        /// </summary>
        public Boolean CancelForUnsavedWork()
        {
            try
            {
                // NOTE: we only need to check for the grid validation, not complete control validation

                Boolean cancel = false;
                Boolean focusedRowIsNew = false;
                // Clears any tooltip hint still on screen before validation and a possible prompt.
                ToolTipController.DefaultController.HideHint();
                try
                {
                    // TestValidation is on only while ValidateChildren runs; the finally block
                    // turns it off again even if validation throws.
                    _fundTypeGrid.TestValidation = true;
                    _fundTypeGrid.ValidateChildren();

                    // If we have an unsaved new row, we need to check for missing values
                    if (_fundTypeGrid.GridView.IsNewItemRow(_fundTypeGrid.GridView.FocusedRowHandle))
                    {
                        focusedRowIsNew = true;

                        DevExpress.XtraGrid.Columns.GridColumn columnIndex = _fundTypeGrid.GridView.Columns[Helpers.GridHelper.ColumnName.FundTypeIndex.ToString()];
                        DevExpress.XtraGrid.Columns.GridColumn columnDescription = _fundTypeGrid.GridView.Columns[Helpers.GridHelper.ColumnName.Description.ToString()];

                        // A cell value that is not a string becomes null here and counts as blank.
                        String fundIndexValue = _fundTypeGrid.GridView.GetRowCellValue(_fundTypeGrid.GridView.FocusedRowHandle, columnIndex) as String;
                        String fundDescriptionValue = _fundTypeGrid.GridView.GetRowCellValue(_fundTypeGrid.GridView.FocusedRowHandle, columnDescription) as String;

                        // Ask if the values should be saved if some or both are left blank
                        if ((String.IsNullOrWhiteSpace(fundIndexValue) || String.IsNullOrWhiteSpace(fundDescriptionValue)) &&
                           (!String.IsNullOrWhiteSpace(fundIndexValue) || !String.IsNullOrWhiteSpace(fundDescriptionValue)))
                        {
                            // The prompt appears only when exactly one of the two fields is
                            // filled: index "10" with an empty description prompts, while two
                            // blank or two filled fields do not. Answering No returns true.
                            cancel = (AppMessageBox.ShowYesNo(TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.NewFundData),
                                                    TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.TrialBalance),
                                                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No);
                        }
                    }
                }
                catch (Exception)
                {
                    // Data was not valid and that should prompt asking how to proceed
                    cancel = (AppMessageBox.ShowYesNo(TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.NewFundData),
                                                    TrialBalance.Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.TrialBalance),
                                                    MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No);
                }
                finally
                {
                    _fundTypeGrid.TestValidation = false;
                }
                // On cancel, focus goes back to the grid so the user can finish the row.
                if (cancel)
                {
                    _fundTypeGrid.Focus();

                }
                else
                {
                    // The open editor is closed before CancelUpdateCurrentRow drops the row's
                    // uncommitted values.
                    if (_fundTypeGrid.GridView.IsEditing)
                        _fundTypeGrid.GridView.HideEditor();
                    _fundTypeGrid.GridView.CancelUpdateCurrentRow();
                    // If the new item row had focus, focus is put back on it after the edit is
                    // dropped.
                    if (focusedRowIsNew)
                        _fundTypeGrid.GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;
                }
                return (cancel);
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }
        #endregion


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(Boolean disposing)
        {
            // The components container is disposed only during an explicit dispose and when it
            // exists; the base class then disposes the child controls.
            try
            {
                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exc)
            {
                TrialBalance.Infrastructure.Logger.Log(exc);
                throw;
            }
        }


        #region Member variables

        /// <summary>
        /// Controls created in InitializeComponent that other methods use; the warning labels and
        /// the panel stay local to that method.
        /// </summary>
        private Label _descriptionLabel;
        private Button _deleteButton;
        private Button _newButton;
        private Button _moveDownButton;
        private Button _moveUpButton;
        private FundTypeGridControl _fundTypeGrid;
        private IContainer components;

        #endregion
    }
}
