/*
 * Provides an editable DevExpress grid of fund rows, each with an index, a description, a fund
 * type and a subtype. Columns are set up each time a data source is assigned. Edits are checked
 * per editor (required value, invalid characters, duplicate index) and then per row (all three
 * required fields). Changes are saved through the parent FundsSetupView's DataHelper: existing
 * rows after each cell change, new rows once RowUpdated fires. The subtype lookup is filtered by
 * the row's fund type through a DataView created in ShownEditor and disposed in HiddenEditor, and
 * the handlers expect ParentForm to be a FundsSetupView.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.UserControls
{
    internal class FundGridControl : TrialBalanceGridControl
    {
        /// <summary>
        /// Message looked up once in the constructor and reused for empty-field errors on the fund
        /// type editor and in row validation.
        /// </summary>
        private readonly string _fieldcantbeempty;
        /// <summary>
        /// Subtype view that feeds the lookup while its editor is open; it exists only between
        /// ShownEditor and HiddenEditor.
        /// </summary>
        private DataView _filteredSubTypeData;
        /// <summary>
        /// When true, an invalid editor value throws instead of showing the error, as chosen in the
        /// InvalidValueException handler.
        /// </summary>
        public bool TestValidation;

        public FundGridControl()
        {
            _fieldcantbeempty = Localizer.GetMessage(MessageId.MustNotBeNullOrEmpty);
            TestValidation = false;
            // New funds are typed into a new-item row at the bottom, and several handlers below
            // treat NewItemRowHandle as a special case.
            GridView.OptionsView.NewItemRowPosition =
                DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            GridControl.DataSourceChanged += GridControl_DataSourceChanged;
            GridView.CellValueChanged += GridView_CellValueChanged;
            GridView.ValidatingEditor += GridView_ValidatingEditor;
            GridView.ShownEditor += GridView_ShownEditor;
            GridView.ShowingEditor += GridView_ShowingEditor;
            GridView.HiddenEditor += GridView_HiddenEditor;
            GridView.RowUpdated += GridView_RowUpdated;
            GridView.ValidatingEditor += GridView_ValidatingEditor;
            GridView.InvalidValueException += GridView_InvalidValueException;
            GridView.Appearance.HeaderPanel.TextOptions.Trimming = Trimming.None;
            GridView.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.NoWrap;
            GridView.OptionsSelection.EnableAppearanceHideSelection = false;
            GridView.ValidateRow += GridView_ValidateRow;
            GridView.InvalidRowException += GridView_InvalidRowException;
        }
        
        /// <summary>
        /// Editor-level checks; filter-row edits are never validated. An empty index or description
        /// is rejected on existing rows, but on the new-item row the editor is just closed, so the
        /// user can move on and ValidateRow decides about the row later.
        /// </summary>
        private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            if (GridView.IsFilterRow(GridView.FocusedRowHandle))
            {
                return;
            }
            else 
                if (GridView.FocusedColumn.FieldName ==
                            GridHelper.ColumnName.FundCharID.ToString()
                            ||
                            GridView.FocusedColumn.FieldName ==
                            GridHelper.ColumnName.Description.ToString())
            {
                if (e.Value == null || string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    if (!GridView.IsNewItemRow(GridView.FocusedRowHandle))
                    {
                        e.ErrorText = Localizer.GetMessage(MessageId.MustNotBeNullOrEmpty);
                        e.Valid = false;
                    }
                    else
                    {
                        GridView.HideEditor();
                    }
                }
                else 
                    if (GridView.FocusedColumn.FieldName ==
                           GridHelper.ColumnName.FundCharID.ToString())
                {
                    // Each field has its own invalid-character set, looked up by its TBField key.
                    if (InvalidCharacters.IsContainInvalidCharacters(e.Value.ToString(),
                InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.FundDisplayID]))
                    {
                        e.ErrorText = Localizer.GetMessage(MessageId.FundIndexContainInvalidCharacters);
                        e.Valid = false;
                    }
                    // The duplicate check compares trimmed, upper-cased text against every other
                    // row, so " ab1 " clashes with an existing "AB1". The focused row is left out,
                    // so re-entering its own value passes. If both checks fail, the duplicate
                    // message replaces the invalid-character one.
                    if (e.Value != DBNull.Value && e.Value != null) {
                        var focusedRow = GridView.GetFocusedDataRow();
                        if (DataSource.Rows
                        .Cast<DataRow>()
                        .Where(row => row != focusedRow)
                        .Any(row => row[GridView.FocusedColumn.FieldName].ToString().Trim().ToUpper() == e.Value.ToString().Trim().ToUpper()))
                        {
                            e.ErrorText = Localizer.GetMessage(MessageId.FundIndexAlreadyExist);
                            e.Valid = false;
                        }   
                    }
                         
                }
                else 
                    if (GridView.FocusedColumn.FieldName == GridHelper.ColumnName.Description.ToString())
                {
                    // Descriptions only get the character check; duplicates are allowed.
                    if (InvalidCharacters.IsContainInvalidCharacters(e.Value.ToString(),
                InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.FundDescription]))
                    {
                        e.ErrorText = Localizer.GetMessage(MessageId.DescriptionContainInvalidCharacters);
                        e.Valid = false;
                    }
                }


            }
            else
            if (GridView.FocusedColumn.FieldName ==
                     GridHelper.ColumnName.FundTypeIntID.ToString())
            {
                // An empty fund type is rejected only on existing rows; on the new-item row
                // nothing happens here and the row check catches it.
                if (e.Value == null || string.IsNullOrWhiteSpace(e.Value.ToString()))
                {
                    if (!GridView.IsNewItemRow(GridView.FocusedRowHandle))
                    {
                        e.ErrorText = _fieldcantbeempty;
                        e.Valid = false;
                    }
                }
            }
        }

        /// <summary>
        /// Row-level check run when a row is committed; the column errors it sets are what the user
        /// sees, since InvalidRowException suppresses the default message.
        /// </summary>
        private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
        {
            var fundIndexColumn = GridView.Columns[GridHelper.ColumnName.FundCharID.ToString()];
            var descriptionColumn = GridView.Columns[GridHelper.ColumnName.Description.ToString()];
            var fundTypeColumn = GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()];

            var fundIndexValue = GridView.GetRowCellValue(e.RowHandle, fundIndexColumn) as string;
            var descriptionValue = GridView.GetRowCellValue(e.RowHandle, descriptionColumn) as string;
            var fundTypeValue = GridView.GetRowCellValue(e.RowHandle, fundTypeColumn);

            var fundTypeString = fundTypeValue == DBNull.Value || fundTypeValue == null
                ? null
                : fundTypeValue.ToString();

            // A new row left completely blank is thrown away rather than flagged, and focus goes
            // back to the new-item row so entry can continue.
            if (GridView.IsNewItemRow(e.RowHandle))
            {
                // If the row is new and all column values are null or empty, cancel the update
                if (string.IsNullOrWhiteSpace(fundIndexValue) && string.IsNullOrWhiteSpace(descriptionValue) &&
                    string.IsNullOrWhiteSpace(fundTypeString))
                {
                    if (GridView.IsEditing)
                    {
                        GridView.HideEditor();
                    }
                    GridView.CancelUpdateCurrentRow();

                    GridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.NewItemRowHandle;

                    return;
                }
            }

            // The three checks are independent, so every empty required field gets its own column
            // error at once.
            if (string.IsNullOrWhiteSpace(fundIndexValue))
            {
                e.Valid = false;
                GridView.SetColumnError(fundIndexColumn, _fieldcantbeempty);
            }
            if (string.IsNullOrWhiteSpace(descriptionValue))
            {
                e.Valid = false;
                GridView.SetColumnError(descriptionColumn, _fieldcantbeempty);
            }
            if (string.IsNullOrWhiteSpace(fundTypeString))
            {
                e.Valid = false;
                GridView.SetColumnError(fundTypeColumn, _fieldcantbeempty);
            }
        }

        /// <summary>
        /// NoAction suppresses the default invalid-row dialog, leaving the column errors from
        /// ValidateRow as the only sign.
        /// </summary>
        private void GridView_InvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = ExceptionMode.NoAction;
        }
        
        private void GridView_InvalidValueException(object sender, InvalidValueExceptionEventArgs e)
        {
            e.ExceptionMode = TestValidation ? ExceptionMode.ThrowException : ExceptionMode.DisplayError;
        }

        /// <summary>
        /// Only newly added rows are saved here; existing rows are saved per cell in
        /// CellValueChanged. A detached row has not been added to the table, so it is not sent to
        /// Update.
        /// </summary>
        private void GridView_RowUpdated(object sender, RowObjectEventArgs e)
        {
            if (e.RowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                return;
            var dr = ((DataRowView)e.Row).Row;
            if (dr.RowState == DataRowState.Detached) return;

            (ParentForm as FundsSetupView).DataHelper.Update(dr, "Funds");
        }

        /// <summary>
        /// String values are trimmed by writing the trimmed text back into the DataRow, so " AB1 "
        /// is stored as "AB1".
        /// </summary>
        private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
        {
            if (e.Value is string)
            {
                // Trim the left side and right side of the string
                GridView.GetDataRow(e.RowHandle)[e.Column.FieldName] = e.Value.ToString().Trim();
            }
            // The new-item row is not saved cell by cell; RowUpdated saves it once the row is
            // committed.
            if (e.RowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle)
                return;
            // Changing the fund type clears the subtype, because subtypes are filtered by fund
            // type and the old one may not belong to the new type.
            if (e.Column.FieldName ==
                GridHelper.ColumnName.FundTypeIntID.ToString())
            {
                GridView.SetRowCellValue(e.RowHandle,
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()], null);
            }
            (ParentForm as FundsSetupView).DataHelper.Update(GridView.GetDataRow(e.RowHandle), "Funds");
        }

        /// <summary>
        /// Entering a new fund is blocked, with a warning, while no fund types exist, since the
        /// fund type is required; existing rows stay editable.
        /// </summary>
        private void GridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            if(GridView.FocusedRowHandle != DevExpress.XtraGrid.GridControl.NewItemRowHandle) return;
            var dataHelper = (ParentForm as FundsSetupView).DataHelper;
            if (dataHelper.FundTypeTable.Rows.Count == 0)
            {
                e.Cancel = true;

                MessageBox.Show(Localizer.GetMessage(MessageId.MustDesignateFundTypes),
                Localizer.GetMessage(MessageId.ProductWarning), MessageBoxButtons.OK, MessageBoxIcon.Hand);

            }
        }

        /// <summary>
        /// Runs only for the subtype lookup editor outside the filter row, narrowing its list to
        /// the current row's fund type.
        /// </summary>
        private void GridView_ShownEditor(object sender, EventArgs e)
        {
            if (GridView.FocusedColumn.FieldName ==
                     GridHelper.ColumnName.FundSubTypeIntID.ToString()
                 && GridView.ActiveEditor is LookUpEdit
                 && !GridView.IsFilterRow(GridView.FocusedRowHandle))
            {
                Text = GridView.ActiveEditor.Parent.Name;
                var lookupEdit = (LookUpEdit)GridView.ActiveEditor;

                _filteredSubTypeData = new DataView((ParentForm as FundsSetupView).DataHelper.FundSubTypeTable);

                var fundRow = GridView.GetDataRow(GridView.FocusedRowHandle);
                // With no fund type set, "0" is used, so the filter matches only subtypes whose
                // fund type id is 0.
                var fundTypeId = "0";
                if (fundRow != null && fundRow[GridHelper.ColumnName.FundTypeIntID.ToString()] != DBNull.Value)
                {
                    fundTypeId = fundRow[GridHelper.ColumnName.FundTypeIntID.ToString()].ToString();
                }


                // The id is inserted unquoted, so for fund type 3 the filter is "[FundTypeIntID] =
                // 3". Matches are listed by Sequence rather than by the view's default sort.
                _filteredSubTypeData.RowFilter = $"[{GridHelper.ColumnName.FundTypeIntID}] = {fundTypeId}";
                _filteredSubTypeData.Sort = $"Sequence ASC";
                _filteredSubTypeData.ApplyDefaultSort = false;

                // A new wrapper over the filtered view is made each time the editor opens,
                // replacing the column-wide source set in GridControl_DataSourceChanged.
                lookupEdit.Properties.DataSource = new DataSourceWithNullItem(
                                    _filteredSubTypeData, GridHelper.ColumnName.FundSubTypeIndex.ToString());
            }
        }

        /// <summary>
        /// Frees the per-edit subtype view and clears the field so the next ShownEditor starts
        /// fresh.
        /// </summary>
        private void GridView_HiddenEditor(object sender, EventArgs e)
        {
            if (_filteredSubTypeData != null)
            {
                _filteredSubTypeData.Dispose();
                _filteredSubTypeData = null;
            }
        }

        /// <summary>
        /// Columns are recreated with each data source, so settings are reapplied every time; each
        /// block checks that its column exists and skips it if not.
        /// </summary>
        private void GridControl_DataSourceChanged(object sender, EventArgs e)
        {
            if (GridControl.DataSource != null)
            {
                // Sequence, FundIntID and FundBalance stay in the data but are hidden from the
                // user.
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Sequence.ToString()) != null)
                    GridView.Columns[GridHelper.ColumnName.Sequence.ToString()].Visible = false;
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundIntID.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].Visible = false;
                    GridView.Columns[GridHelper.ColumnName.FundIntID.ToString()].Caption = "Index";
                }
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIntID.ToString()) != null)
                {
                    // Display-text filtering lets users filter by the fund type names they see
                    // rather than by stored ids.
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].ColumnEdit =
                        new FundTypeGridEditControl((ParentForm as FundsSetupView).DataHelper.FundTypeTable.DefaultView);
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Caption = "<Color='Red'>*</Color>Fund Type";
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Name = "FundType";
                    GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
                }
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundSubTypeIntID.ToString()) != null)
                {
                    // The column editor gets the full, unfiltered subtype view, so cells not being
                    // edited can show any subtype; narrowing by fund type happens only in
                    // ShownEditor.
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].ColumnEdit =
                        new FundSubTypeGridEditControl((ParentForm as FundsSetupView).DataHelper.FundSubTypeTable.DefaultView);
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Caption = "Fund Subtype";
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Name = "FundSubtype";
                    GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].FilterMode = ColumnFilterMode.DisplayText;
                }
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundCharID.ToString()) != null)
                {
                    // The red asterisk in the captions marks the three fields that ValidateRow
                    // requires.
                    GridView.Columns[GridHelper.ColumnName.FundCharID.ToString()].Caption = "<Color='Red'>*</Color>Index";
                    GridView.Columns[GridHelper.ColumnName.FundCharID.ToString()].Name = "FundIndex";
                    // Rows are sorted by index, and the editor limits the index to 10 characters
                    // in a fixed 80-pixel column.
                    GridView.Columns[GridHelper.ColumnName.FundCharID.ToString()].SortOrder = ColumnSortOrder.Ascending;
                    var c = GridView.Columns[GridHelper.ColumnName.FundCharID.ToString()];
                    c.Width = 80;
                    c.OptionsColumn.FixedWidth = true;
                    c.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit
                    {
                        MaxLength = 10
                    };
                }
                if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Description.ToString()) != null)
                {
                    GridView.Columns[GridHelper.ColumnName.Description.ToString()].Caption = "<Color='Red'>*</Color>Description";
                    var c = GridView.Columns[GridHelper.ColumnName.Description.ToString()];
                    // Descriptions are limited to 250 characters by the editor.
                    c.ColumnEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit
                    {
                        MaxLength = 250
                    };
                }
                if (GridView.Columns.ColumnByFieldName("FundBalance") != null)
                {
                    GridView.Columns["FundBalance"].Visible = false;
                }
            }
        }

    }
}
