/*
 * Handles mouse, keyboard and focus events for the accounts grid on the import wizard's accounts
 * page. Several handlers close the column menu first, and a click on a column header opens it for
 * that column. Two fields are shared: _accountsPageData_gridNeverClicked is cleared on the first
 * grid click, and _accountsPageData_gridHeaderChanged is set by a column move and reset on the
 * next mouse-up. Cell edit permission is set per column by column type, and leaving edit mode in a
 * normal row runs grid validation.
 */
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Enums;
using System;
using System.Windows.Forms;
using ColumnHeader = Infragistics.Win.UltraWinGrid.ColumnHeader;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	internal partial class FormImportWizard
	{
		private void AccountsPage_AccountsGrid_BeforeRowsDeleted(object eventSender, BeforeRowsDeletedEventArgs eventArgs)
		{
            // Compares the first cell of the first row being deleted with the account number taken
            // from the rounding combo box text.
            if (_accountsPage_AccountsGrid.Rows[eventArgs.Rows[0].Index].Cells[0].Text ==
                ExtractRoundingAccountNumberFromComboItemText(_accountsPage_RoundingAccountComboBox.Text).Trim())
            {
                // A match means the chosen rounding account is about to be removed, so the combo
                // is left with no selection.
                _accountsPage_RoundingAccountComboBox.SelectedIndex = -1;
            }
        }

		private void AccountsPage_AccountsGrid_LostFocus(object eventSender, EventArgs eventArgs)
		{
            UnloadColumnMenu();
            _accountsPage_AccountsGrid.PerformAction(UltraGridAction.AppStartEditWithShiftChar);
        }

		private void AccountsPage_AccountsGrid_Enter(object eventSender, EventArgs eventArgs)
		{
            UnloadColumnMenu();
            _accountsPage_AccountsGrid.PerformAction(UltraGridAction.AppStartEditWithShiftChar);
        }

		private void AccountsPage_AccountsGrid_AfterColPosChanged(object eventSender, AfterColPosChangedEventArgs eventArgs)
		{
			// A column move counts as a header change only after the grid has been clicked at
			// least once; before that the flag stays false.
			_accountsPageData_gridHeaderChanged = !_accountsPageData_gridNeverClicked;
		}

		private void AccountsPage_AccountsGrid_KeyDown(object sender, KeyEventArgs eventArgs)
		{
			UnloadColumnMenu();

			UltraGridCell accountsGridActiveCell = _accountsPage_AccountsGrid.ActiveCell;
			if (accountsGridActiveCell == null)
			{
				return;
			}

			switch (eventArgs.KeyCode)
			{
				case Keys.Tab:
					// Tab moves focus out of the grid to the Back button, and suppressing the key
					// keeps the grid from also handling it.
					_bottomPane_BackButton.Select();
					eventArgs.SuppressKeyPress = true;
					break;
				default:
					break;
			}
		}

		private void AccountsPage_AccountsGrid_Click(object eventSender, EventArgs eventArgs)
		{
			using var scopeWaitCursor = new ScopeWaitCursor(this);
			UnloadColumnMenu();

			_accountsPageData_gridNeverClicked = false;

			if (!(eventSender is UltraGrid grid))
			{
				return;
			}

			// The header under the mouse is found from the last UI element entered; a click
			// anywhere other than a header returns here.
			var lela = grid.DisplayLayout.UIElement.LastElementEntered;
			if (lela == null)
			{
				return;
			}

			var ultraGridColumnHeader = lela.GetContext(typeof(ColumnHeader)) as ColumnHeader;
			if (ultraGridColumnHeader == null)
			{
				return;
			}

			AccountsGridColumnType columnTypeFromTag = Galdalin.TrialBalance.Import.AccountsGrid.AccountsGridColumnTypeHelper.GetColumnTypeFromTag(ultraGridColumnHeader.Column.Tag.ToString());
			int index = ultraGridColumnHeader.Column.Index;
			// The column menu is placed at the cursor, converted to the grid's client coordinates.
			ConfigureColumnMenu(columnTypeFromTag, index, _accountsPage_AccountsGrid.PointToClient(Cursor.Position));
		}

		private void AccountsPage_AccountsGrid_ClickCell(object eventSender, ClickCellEventArgs eventArgs)
		{
			UnloadColumnMenu();

			UltraGridCell cell = eventArgs.Cell;
			SetCellActivation(cell);
		}

		private void SetCellActivation(UltraGridCell cell)
		{
			GaldalinTrace.WriteLineWithContext($"Row:{cell.Row.Index} Column:{cell.Column.Index}", GaldalinTraceCategory.Component);

			var tag = cell.Column.Tag.ToString();
			Galdalin.TrialBalance.Import.Enums.AccountsGridColumnType accountsGridColumnType =
				AccountsGridColumnTypeHelper.GetColumnTypeFromTag(tag);
			// Activation is set on the whole column, not only the clicked cell: these five value
			// column types become editable and every other column is disabled.
			switch (accountsGridColumnType)
			{
				case AccountsGridColumnType.V01:
				case AccountsGridColumnType.V02:
				case AccountsGridColumnType.V03:
				case AccountsGridColumnType.VForTheYear:
				case AccountsGridColumnType.VDebitOrCredit:
					cell.Column.CellActivation = Activation.AllowEdit;
					break;
				default:
					cell.Column.CellActivation = Activation.Disabled;
					break;
			}
		}

		private void AccountsPage_AccountsGrid_DoubleClickCell(object eventSender, DoubleClickCellEventArgs eventArgs)
		{
            _accountsPage_AccountsGrid.ActiveCell = eventArgs.Cell;
            if (eventArgs.Cell.CanEnterEditMode)
            {
                // Edit mode is entered only when the grid reports that the cell can accept it.
                _accountsPage_AccountsGrid.PerformAction(UltraGridAction.EnterEditMode);
            }
        }

		private void AccountsPage_AccountsGrid_MouseUp(object eventSender, MouseEventArgs eventArgs)
		{
			try
			{
				if (eventArgs.Button == MouseButtons.Left)
				{
					var uieElem = _accountsPage_AccountsGrid.DisplayLayout.UIElement.LastElementEntered;
					var ultraGridColumnHeader = uieElem?.GetContext(typeof(ColumnHeader)) as ColumnHeader;
					// Returns when the mouse is not over a header, or when this mouse-up ends a
					// column move, so dragging a column does not disable it.
					if (ultraGridColumnHeader == null || _accountsPageData_gridHeaderChanged)
					{
						return;
					}
					UltraGridColumn ultraGridColumn = ultraGridColumnHeader.Column;

					// A left-click release on a header whose caption starts with "V" disables its
					// cells.
					if (ultraGridColumn.Header.Caption.StartsWith("V"))
					{
						ultraGridColumn.CellActivation = Activation.Disabled;
					}
				}
			}
			finally
			{
				// Runs on every path, so only the one mouse-up right after a column move is
				// skipped.
				_accountsPageData_gridHeaderChanged = false;
			}
		}

		private void _accountsPage_AccountsGrid_BeforeCellActivate(object sender, CancelableCellEventArgs e)
		{
			SetCellActivation(e.Cell);
		}

		private void AccountsPage_AccountsGrid_AfterExitEditMode(object sender, EventArgs e)
		{
			// Edits in the filter row, or with no active cell, do not trigger grid validation.
			if (_accountsPage_AccountsGrid.ActiveRow is UltraGridFilterRow)
			{
				return;
			} // filter row
			if (_accountsPage_AccountsGrid.ActiveCell == null)
			{
				return;
			}

			ValidateAccountsGrid();
		}
	}
}
