/*
 * Edits the list of fund types in a grid where each row holds an index and a description, and both
 * are required. Cell values are checked while they are being committed, and whole rows are checked
 * when focus leaves them. Committed values are trimmed and passed to the DataHelper of the parent
 * FundsSetupView. Existing rows are saved on each cell change, but the new-item row at the bottom
 * is saved only once the grid commits it as a row. Each time the data source changes, the
 * bookkeeping columns are hidden and the two visible columns are captioned and length-limited.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using Galdalin.TrialBalance.UI.MVP.Views;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.XtraEditors.Controls;
using Galdalin.TrialBalance.BL;

namespace Galdalin.TrialBalance.UI.UserControls
{
	[Trace]
	internal class FundTypeGridControl : TrialBalanceGridControl
	{
		/// <summary>
		/// When true, invalid cell values throw an exception instead of using the grid's error
		/// display; see GridView_InvalidValueException.
		/// </summary>
		public bool TestValidation = false;

		public FundTypeGridControl()
			: base()
		{
			// New fund types are typed into an empty row at the bottom. User sorting is turned off
			// so that rows keep the Sequence order set in GridControl_DataSourceChanged.
			GridView.OptionsView.NewItemRowPosition = NewItemRowPosition.Bottom;
			GridView.OptionsCustomization.AllowSort = false;
			GridView.ValidatingEditor += GridView_ValidatingEditor;
			GridView.CellValueChanged += GridView_CellValueChanged;
			GridControl.DataSourceChanged += GridControl_DataSourceChanged;
			GridView.RowUpdated += GridView_RowUpdated;
			GridView.ValidateRow += GridView_ValidateRow;
			GridView.InvalidRowException += GridView_InvalidRowException;
			GridView.InvalidValueException += GridView_InvalidValueException;
			GridView.OptionsSelection.MultiSelect = false;
		}



		/// <summary>
		/// Checks the value about to be committed, but only for the Index and Description columns.
		/// A blank value is an error on an existing row. On the new-item row the editor is simply
		/// closed, so an untouched new row raises no error.
		/// </summary>
		private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
		{
			if (GridView.IsFilterRow(GridView.FocusedRowHandle))
				return;
			if (
				   (GridView.FocusedColumn.FieldName == GridHelper.ColumnName.FundTypeIndex.ToString()) ||
				   (GridView.FocusedColumn.FieldName == GridHelper.ColumnName.Description.ToString()))
			{
				if (e.Value == null || string.IsNullOrWhiteSpace(e.Value.ToString()))
				{
					if (GridView.IsNewItemRow(GridView.FocusedRowHandle))
					{
						GridView.HideEditor();
						return;
					}
					else
					{
						e.ErrorText = Localizer.GetMessage(MessageId.InfragisticsValidationErrorText);
						e.Valid = false;
						return;
					}
				}
				else if (GridView.FocusedColumn.FieldName == GridHelper.ColumnName.FundTypeIndex.ToString())
				{
					// A bad character sets the error but does not return, so on the Index column
					// the duplicate check below still runs and its message replaces this one.
					if (InvalidCharacters.IsContainInvalidCharacters(e.Value.ToString(),
						InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.FundIndex]))
					{
						e.ErrorText = Localizer.GetMessage(MessageId.ChartCharacterRestricted);
						e.Valid = false;
					}
					if (e.Value != DBNull.Value && e.Value != null)
					{
						var focusedRow = GridView.GetFocusedDataRow();
						// The duplicate check trims and ignores case, and compares against every
						// other row. For example, with an existing "ab", typing " AB " is
						// rejected.
						if (DataSource.Rows.Cast<DataRow>()
							.Any(row => row != focusedRow && row[GridView.FocusedColumn.FieldName].ToString().Trim().ToUpper() == e.Value.ToString().Trim().ToUpper()))
						{
							e.ErrorText = Localizer.GetMessage(MessageId.FundIndexCharacterDuplicate);
							e.Valid = false;
							return;
						}
					}
				}
				else if (GridView.FocusedColumn.FieldName == GridHelper.ColumnName.Description.ToString())
				{
					if (InvalidCharacters.IsContainInvalidCharacters(e.Value.ToString(),
						InvalidCharacters.AllInvalidCharacters[InvalidCharacters.TBField.Description]))
					{
						e.ErrorText = Localizer.GetMessage(MessageId.ChartDescriptionRestricted);
						e.Valid = false;
					}
				}
			}
		}

		/// <summary>
		/// Runs when focus leaves a row. A new-item row with both fields blank is discarded and
		/// focus returns to the new-item row, with no errors flagged. Otherwise each blank field
		/// gets a column error and the row is marked invalid.
		/// </summary>
		private void GridView_ValidateRow(object sender, ValidateRowEventArgs e)
		{
			GridColumn columnFundIndex = GridView.Columns[GridHelper.ColumnName.FundTypeIndex.ToString()];
			GridColumn columnDescription = GridView.Columns[GridHelper.ColumnName.Description.ToString()];
			var valFundIndex = GridView.GetRowCellValue(e.RowHandle, columnFundIndex) as string;
			var valDescrition = GridView.GetRowCellValue(e.RowHandle, columnDescription) as string;
			if (GridView.IsNewItemRow(e.RowHandle))
			{
				if (string.IsNullOrWhiteSpace(valFundIndex) && string.IsNullOrWhiteSpace(valDescrition))
				{
					if (GridView.IsEditing)
					{
						GridView.HideEditor();
					}
					GridView.CancelUpdateCurrentRow();
					GridView.FocusedRowHandle = GridControl.NewItemRowHandle;
					return;
				}
			}

			if (string.IsNullOrWhiteSpace(valFundIndex))
			{
				e.Valid = false;
				GridView.SetColumnError(columnFundIndex, Localizer.GetMessage(MessageId.InfragisticsValidationErrorText));
			}
			if (string.IsNullOrWhiteSpace(valDescrition))
			{
				e.Valid = false;
				GridView.SetColumnError(columnDescription, Localizer.GetMessage(MessageId.InfragisticsValidationErrorText));
			}
		}

		/// <summary>
		/// Suppresses the grid's own message for an invalid row, so the user sees the column errors
		/// set in GridView_ValidateRow instead.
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
		/// Only the new-item row is saved here, once it has been committed; existing rows are saved
		/// cell by cell in GridView_CellValueChanged. A detached row was not added to the table, so
		/// it is not passed on.
		/// </summary>
		private void GridView_RowUpdated(object sender, RowObjectEventArgs e)
		{
			if (e.RowHandle != GridControl.NewItemRowHandle)
				return;
			var dr = ((DataRowView)(e.Row)).Row;
			if (dr.RowState != DataRowState.Detached)
			{
				(ParentForm as FundsSetupView).DataHelper.Update(dr, "Fund Type");
			}
		}

		private void GridView_CellValueChanged(object sender, CellValueChangedEventArgs e)
		{
			// Trimming is written back to the row, so stored values never carry leading or
			// trailing spaces. The cell checks above test the untrimmed text, except the
			// duplicate check, which compares trimmed text.
			if (e.Value is string)
				GridView.GetDataRow(e.RowHandle)[e.Column.FieldName] = e.Value.ToString().Trim();
			// Edits to the new-item row are left for GridView_RowUpdated, so an incomplete new row
			// is not saved.
			if (e.RowHandle != GridControl.NewItemRowHandle)
			{
				(ParentForm as FundsSetupView).DataHelper.Update(GridView.GetDataRow(e.RowHandle), "Fund Type");
			}
		}

		/// <summary>
		/// Reapplies the column setup on each data source change. Each step runs only if its column
		/// exists, so a source without one of them still loads. Sequence is hidden but still orders
		/// the rows ascending.
		/// </summary>
		private void GridControl_DataSourceChanged(object sender, EventArgs e)
		{
			if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Sequence.ToString()) != null)
			{
				GridView.Columns[GridHelper.ColumnName.Sequence.ToString()].Visible = false;
				GridView.Columns[GridHelper.ColumnName.Sequence.ToString()].SortOrder = DevExpress.Data.ColumnSortOrder.Ascending;
			}
			if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIntID.ToString()) != null)
			{
				GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Visible = false;
			}
			if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundCharIDRangeStart.ToString()) != null)
			{
				GridView.Columns[GridHelper.ColumnName.FundCharIDRangeStart.ToString()].Visible = false;
			}
			if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundCharIDRangeEnd.ToString()) != null)
			{
				GridView.Columns[GridHelper.ColumnName.FundCharIDRangeEnd.ToString()].Visible = false;
			}
			if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIndex.ToString()) != null)
			{
				// The red asterisk marks the column as required, matching the blank checks above,
				// and the editor limits input to 10 characters.
				GridView.Columns[GridHelper.ColumnName.FundTypeIndex.ToString()].Caption =
					"<Color='Red'>*</Color>Index";
				GridColumn CFIndex = GridView.Columns[GridHelper.ColumnName.FundTypeIndex.ToString()];
				CFIndex.Width = 80;
				CFIndex.OptionsColumn.FixedWidth = true;
				CFIndex.ColumnEdit = new RepositoryItemTextEdit() { MaxLength = 10 };
			}
			if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.Description.ToString()) != null)
			{
				GridView.Columns[GridHelper.ColumnName.Description.ToString()].Caption =
					"<Color='Red'>*</Color>Description";
				GridView.Columns[GridHelper.ColumnName.Description.ToString()].Name = "Description";
				GridColumn CFDesc = GridView.Columns[GridHelper.ColumnName.Description.ToString()];
				CFDesc.ColumnEdit = new RepositoryItemTextEdit() { MaxLength = 250 };
			}
		}

		public delegate void ColumnFilteredChanged(object sender, EventArgs e);
	}
}
