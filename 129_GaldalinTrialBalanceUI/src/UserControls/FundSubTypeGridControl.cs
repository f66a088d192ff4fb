/*
 * Provides an editable grid of fund subtype rows, where each row has an index, a description and a
 * fund type. Checks happen in two stages. ValidatingEditor checks each edited cell: the value is
 * required, must not contain invalid characters, and must not repeat an index under the same fund
 * type. ValidateRow then checks the whole row before it is committed, and a new row left fully
 * blank is cancelled instead. CellValueChanged saves each edit to an existing row at once through
 * the parent FundsSetupView's DataHelper, while RowUpdated saves a new row once it is committed.
 * Several handlers cast ParentForm to FundsSetupView, so the control only works when hosted on
 * that form.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;
using System;
using System.Data;

namespace Galdalin.TrialBalance.UI.UserControls
{
    internal class FundSubTypeGridControl : TrialBalanceGridControl
    {
        #region Public Variables

        /// <summary>
        /// When true, an invalid cell value throws an exception instead of showing an error, as set
        /// in GridView_InvalidValueException.
        /// </summary>
        public bool TestValidation = false;

        #endregion

        /// <summary>
        /// First Method to call which initializes the UI Form.
        /// </summary>
        public FundSubTypeGridControl()
        {
            // Set the Newrow Option for Grid
            this.GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
            // Set Grid Events
            this.GridView.ValidatingEditor += GridView_ValidatingEditor;
            this.GridView.CellValueChanged += GridView_CellValueChanged;
            // Column captions, editors and visibility are set in GridControl_DataSourceChanged,
            // because that handler looks up columns by field name each time a data source is
            // bound.
            this.GridControl.DataSourceChanged += GridControl_DataSourceChanged;
            this.GridView.RowUpdated += GridView_RowUpdated;
            // Disable sorting
            this.GridView.OptionsCustomization.AllowSort = false;
            // Row-level checks run here. They report problems through column errors, and
            // InvalidRowException below is set to show no default message.
            this.GridView.ValidateRow += GridView_ValidateRow;
            this.GridView.OptionsSelection.MultiSelect = false;
            this.GridView.InvalidRowException += GridView_InvalidRowException;
            this.GridView.InvalidValueException += GridView_InvalidValueException;
        }

        #region Events

        /// <summary>
        /// Runs when an edited cell is about to be accepted. Only the index, description and fund
        /// type columns are checked, and any other column passes unchanged.
        /// </summary>
        private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            // Values typed into the filter row are filter criteria, not data, so they are not
            // checked.
            if (this.GridView.IsFilterRow(this.GridView.FocusedRowHandle))
                return;

            if ((this.GridView.FocusedColumn.FieldName == GridHelper.ColumnName.FundSubTypeIndex.ToString()) || (this.GridView.FocusedColumn.FieldName == GridHelper.ColumnName.Description.ToString()))
            {
                if ((e.Value == null) || string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    // An empty cell in the new item row is not an error here. The editor is closed
                    // so the user can leave an untouched new row, and GridView_ValidateRow decides
                    // later whether the row is complete.
                    if (this.GridView.IsNewItemRow(this.GridView.FocusedRowHandle))
                    {
                        this.GridView.HideEditor();

                        return;
                    }

                    // An existing row may not have a required cell cleared.
                    e.ErrorText = Localizer.GetMessage(MessageId.Msg7036); 
                    e.Valid = false;
                }
                else
                {
                    if (this.GridView.FocusedColumn.FieldName == GridHelper.ColumnName.FundSubTypeIndex.ToString())
                    {
                        // Check for invalid characters
                        if (InvalidCharacters.IsContainInvalidCharacters(e.Value.ToString(), InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.FundSubTypeIndex]))
                        {
                            // There is no return here, so the duplicate check below still runs and
                            // can replace this ErrorText, while Valid stays false either way.
                            e.ErrorText = Localizer.GetMessage(MessageId.Msg7035);
                            e.Valid = false;
                        }

                        if (e.Value != DBNull.Value)
                        {
                            DataRow dataRow = this.GridView.GetFocusedDataRow();

                            foreach (DataRow row in this.DataSource.Rows)
                            {
                                // The row being edited is skipped so that it cannot match its own
                                // current value.
                                if (row == dataRow)
                                {
                                    continue;
                                }

                                // Matching ignores case and outer spaces, so "ab" and " AB" count as
                                // the same index.
                                if (row[GridView.FocusedColumn.FieldName].ToString().Trim().ToUpper() != e.Value.ToString().Trim().ToUpper())
                                {
                                    continue;
                                }

                                // The same index under the same fund type is a duplicate. For
                                // example, typing " a1" in a row with fund type 3 is rejected when
                                // another row already has "A1" with fund type 3. Note that fund
                                // type values are compared without trimming.
                                if (row[GridHelper.ColumnName.FundTypeIntID.ToString()].ToString().ToUpper() == dataRow[GridHelper.ColumnName.FundTypeIntID.ToString()].ToString().ToUpper())
                                {
                                    e.ErrorText = Localizer.GetMessage(MessageId.Msg7050);
                                    e.Valid = false;

                                    break;
                                }
                                else if ((this.ParentForm as FundsSetupView).DataHelper.FundTypeTable.Rows.Count <= 1)
                                {
                                    e.ErrorText = Localizer.GetMessage(MessageId.Msg7037);
                                    e.Valid = false;

                                    break;
                                }
                            }
                        }
                    }
                    else if (this.GridView.FocusedColumn.FieldName == GridHelper.ColumnName.Description.ToString())
                    {
                        // Check for invalid characters
                        if (InvalidCharacters.IsContainInvalidCharacters(e.Value.ToString(), InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.FundSubtypeDescription]))
                        {
                            e.ErrorText = Localizer.GetMessage(MessageId.Msg7048);
                            e.Valid = false;
                        }
                    }
                }
            }

            // The fund type is checked as a separate column, so changing it can also create a
            // duplicate pair.
            if (this.GridView.FocusedColumn.FieldName == GridHelper.ColumnName.FundTypeIntID.ToString())
            {
                if ((e.Value == null) || (e.Value == DBNull.Value))
                {
                    // As with the text columns, a missing fund type in the new item row only
                    // closes the editor. There is no return, but nothing below runs for this case.
                    if (this.GridView.IsNewItemRow(this.GridView.FocusedRowHandle))
                    {
                        this.GridView.HideEditor();
                    }
                    else
                    {
                        e.ErrorText = Localizer.GetMessage(MessageId.Msg7036);
                        e.Valid = false;
                    }
                }
                else
                {
                    if (e.Value != DBNull.Value)
                    {
                        DataRow dataRow = this.GridView.GetFocusedDataRow();

                        foreach (DataRow row in this.DataSource.Rows)
                        {
                            if (row == dataRow)
                            {
                                continue;
                            }

                            // This mirrors the index check from the other side: the row is
                            // rejected if another row has both the chosen fund type and this row's
                            // index. Unlike the index column check, the index values here are
                            // compared with case ignored but without trimming.
                            if ((row[GridView.FocusedColumn.FieldName].ToString().ToUpper() == e.Value.ToString().ToUpper()) &&
                                (row[GridHelper.ColumnName.FundSubTypeIndex.ToString()].ToString().ToUpper() == dataRow[GridHelper.ColumnName.FundSubTypeIndex.ToString()].ToString().ToUpper()))
                            {
                                e.ErrorText = Localizer.GetMessage(MessageId.Msg7050);
                                e.Valid = false;

                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs before a row is committed. All three required cells are checked every time, so a
        /// row can show up to three column errors at once.
        /// </summary>
        private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            GridColumn colFundSubTypeIndex = this.GridView.Columns[GridHelper.ColumnName.FundSubTypeIndex.ToString()];
            GridColumn colDescription = this.GridView.Columns[GridHelper.ColumnName.Description.ToString()];
            GridColumn colFundTypeIntID = this.GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()];

            // "as string" yields null for a value that is not a string, and IsNullOrWhiteSpace
            // then treats that value as blank.
            string strFundSubTypeIndex = this.GridView.GetRowCellValue(e.RowHandle, colFundSubTypeIndex) as string;
            string strDescription = this.GridView.GetRowCellValue(e.RowHandle, colDescription) as string;
            object intFundTypeIntID = this.GridView.GetRowCellValue(e.RowHandle, colFundTypeIntID);
            // The fund type is a lookup key and may be DBNull or null, so both are mapped to null
            // before the blank test.
            string fundTypeIntID = ((intFundTypeIntID == DBNull.Value) || (intFundTypeIntID == null)) ? null : intFundTypeIntID.ToString();

            if (this.GridView.IsNewItemRow(e.RowHandle))
            {
                // A new row left fully blank is discarded rather than reported, so that leaving
                // the empty new row does not trap the user.
                if (string.IsNullOrWhiteSpace(strFundSubTypeIndex) && string.IsNullOrWhiteSpace(strDescription) && string.IsNullOrWhiteSpace(fundTypeIntID))
                {
                    if (this.GridView.IsEditing)
                    {
                        this.GridView.HideEditor();
                    }

                    this.GridView.CancelUpdateCurrentRow();
                    // Focus returns to the new item row after the cancel, ready for the next
                    // entry.
                    this.GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;

                    return;
                }
            }

            if (string.IsNullOrWhiteSpace(strFundSubTypeIndex))
            {
                e.Valid = false;
                this.GridView.SetColumnError(colFundSubTypeIndex, Localizer.GetMessage(MessageId.Msg7036));
            }

            if (string.IsNullOrWhiteSpace(strDescription))
            {
                e.Valid = false;
                this.GridView.SetColumnError(colDescription, Localizer.GetMessage(MessageId.Msg7036));
            }

            if (string.IsNullOrWhiteSpace(fundTypeIntID))
            {
                e.Valid = false;
                this.GridView.SetColumnError(colFundTypeIntID, Localizer.GetMessage(MessageId.Msg7036));
            }
        }

        private void GridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // This suppresses the grid's default message for an invalid row, leaving the column
            // errors set in GridView_ValidateRow as the only sign of the problem.
            e.ExceptionMode = ExceptionMode.NoAction;
        }

        private void GridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            // DisplayError shows the ErrorText chosen in GridView_ValidatingEditor. ThrowException
            // lets validation failures surface as exceptions when TestValidation is set.
            e.ExceptionMode = this.TestValidation ? ExceptionMode.ThrowException : ExceptionMode.DisplayError;
        }

        private void GridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            // Only a committed new row is saved here, because edits to existing rows are already
            // saved cell by cell in GridView_CellValueChanged.
            if (e.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                return;

            DataRow dataRow = ((DataRowView)e.Row).Row;

            // If not a Blank row, update record
            if (dataRow.RowState != DataRowState.Detached)
            {
                (this.ParentForm as FundsSetupView).DataHelper.Update(dataRow, "Fund Subtype");
            }
        }

        /// <summary>
        /// Trims every string edit and writes it back to the data row, so " AB " is stored as "AB".
        /// The change to an existing row is then saved immediately.
        /// </summary>
        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            // Trim leading and trailing spaces
            if (e.Value is string)
            {
                this.GridView.GetDataRow(e.RowHandle)[e.Column.FieldName] = e.Value.ToString().Trim();
            }

            // The new item row is not saved per cell; it is saved as a whole in
            // GridView_RowUpdated after it passes row validation.
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                return;

            (this.ParentForm as FundsSetupView).DataHelper.Update(this.GridView.GetDataRow(e.RowHandle), "Fund Subtype");
        }

        private void GridControl_DataSourceChanged(object sender, EventArgs e)
        {
            // A null data source means the grid was unbound, so there are no columns to configure.
            if (this.GridControl.DataSource == null)
                return;

            // Each step is guarded by ColumnByFieldName, so a data source that lacks a column
            // simply skips that step.
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Sequence.ToString()) != null)
            {
                this.GridView.Columns[GridHelper.ColumnName.Sequence.ToString()].Visible = false;
                // Sequence stays hidden but still fixes the row order, because user sorting is
                // turned off in the constructor.
                this.GridView.Columns[GridHelper.ColumnName.Sequence.ToString()].SortOrder = ColumnSortOrder.Ascending;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIntID.ToString()) != null)
            {
                // The fund type key column gets a lookup editor built on the parent form's
                // FundTypeTable view. A new editor is created on every rebind.
                this.GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].ColumnEdit = new FundTypeGridEditControl((this.ParentForm as FundsSetupView).DataHelper.FundTypeTable.DefaultView);
                // Indicate required field
                this.GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Caption = "<Color='Red'>*</Color>Fund Type";
                // Filtering matches the fund type text the user sees rather than the hidden key
                // value.
                this.GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundSubTypeIntID.ToString()) != null)
            {
                this.GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Visible = false;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIndex.ToString()) != null)
            {
                this.GridView.Columns[GridHelper.ColumnName.FundTypeIndex.ToString()].Visible = false;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundRangeStart.ToString()) != null)
            {
                this.GridView.Columns[GridHelper.ColumnName.FundRangeStart.ToString()].Visible = false;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundRangeEnd.ToString()) != null)
            {
                this.GridView.Columns[GridHelper.ColumnName.FundRangeEnd.ToString()].Visible = false;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundSubTypeIndex.ToString()) != null)
            {
                // Indicate required field
                this.GridView.Columns[GridHelper.ColumnName.FundSubTypeIndex.ToString()].Caption = "<Color='Red'>*</Color>Index";

                // The editor's MaxLength of 10 limits how many characters can be typed for the
                // index.
                RepositoryItemTextEdit repositoryItemTextEdit = new RepositoryItemTextEdit
                {
                    MaxLength = 10 // Max length as per Account Business
                };

                GridColumn colFundSubTypeIndex = this.GridView.Columns[GridHelper.ColumnName.FundSubTypeIndex.ToString()];

                // This is required to accommodate scollbar in grid.
                // Optionally, this is required to fit 10 characters that the user can enter in the column,
                // but then - the column uses up more of the viewable space.              
                colFundSubTypeIndex.Width = 80;
                // FixedWidth keeps the 80-pixel width when the grid resizes its columns.
                colFundSubTypeIndex.OptionsColumn.FixedWidth = true;
                colFundSubTypeIndex.ColumnEdit = repositoryItemTextEdit;
            }
            if (this.GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Description.ToString()) != null)
            {
                GridColumn colDescription = this.GridView.Columns[GridHelper.ColumnName.Description.ToString()];

                colDescription.Name = "Description";
                // Indicate required field
                colDescription.Caption = "<Color='Red'>*</Color>Description";

                // The editor's MaxLength of 250 limits how many characters can be typed for the
                // description.
                RepositoryItemTextEdit repositoryItemTextEdit = new RepositoryItemTextEdit
                {
                    MaxLength = 250 // Max length from DB
                };

                colDescription.ColumnEdit = repositoryItemTextEdit;

            }
        }

        #endregion
    }
}
