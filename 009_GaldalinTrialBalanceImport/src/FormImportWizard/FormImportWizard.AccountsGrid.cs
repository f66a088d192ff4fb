/*
 * Drives the accounts page of the import wizard. It checks pasted or file text and records its
 * shape, then sizes and configures the accounts grid. It parses the text into a DataTable of
 * string columns with an integer rowid key, keeps a deep copy, and binds the table to the grid.
 * ValidateInputs_AccountsPage must succeed before LoadPage_AccountsPage, because loading reads the
 * stored text, column count and row count from the _accountsPageData_ fields. Column count, grid
 * layout and control visibility all depend on ImportSource.
 */
using Infragistics.Win.UltraWinGrid;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Import;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static Galdalin.TrialBalance.Infrastructure.Localizer;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	internal partial class FormImportWizard
	{
        /// <summary>
        /// Returns false and shows invalidMessage when the validator rejects the text; the stored
        /// page fields then keep their previous values.
        /// </summary>
        private bool ValidateInputs_AccountsPage(string clipboardText, MessageId invalidMessage)
        {
            if (!AccountsPageInputValidator.ValidateInputText(clipboardText, out var clipboardTextColumnCount, out var clipboardTextRowCount))
            {
                ErrorHandler.DisplayMessageBox(invalidMessage);
                return false;
            }

            // These values feed CountAccountsGridColumnsNeeded and
            // PopulateAccountsGridFromClipboardText on the next page load.
            _accountsPageData_clipboardText = clipboardText;
            _accountsPageData_clipboardTextColumnCount = clipboardTextColumnCount;
            _accountsPageData_clipboardTextRowCount = clipboardTextRowCount;

            return true;
        }


        /// <summary>
        /// Prepares an empty grid. It runs before PopulateAccountsGrid binds the parsed table.
        /// </summary>
        private void SetupAccountsGrid()
        {
            try
            {
                // Repositioning comes first so the grid width is final before
                // SetupAccountsGridColumns divides it among the columns.
                RepositionAccountsGrid();

                // Edits are committed to the data source when the active row changes or the grid
                // loses focus.
                _accountsPage_AccountsGrid.UpdateMode = UpdateMode.OnRowChangeOrLostFocus;

                _accountsPage_AccountsGrid.DisplayLayout.Override.CellAppearance = RowColorizer.ValidRow;

                // Replacing the data source detaches any table bound by an earlier load of this
                // page.
                _accountsPage_AccountsGrid.DataSource = new Infragistics.Win.UltraWinDataSource.UltraDataSource();

                SetupAccountsGridColumns();
                SetupAccountsGridDisplayLayout();

                // Maps Return to the PrevCell action when a cell is in edit mode and no modifier
                // key is held.
                var actionMap = new GridKeyActionMapping(System.Windows.Forms.Keys.Return, UltraGridAction.PrevCell, UltraGridState.Default, UltraGridState.EditMode, Infragistics.Win.SpecialKeys.All, Infragistics.Win.SpecialKeys.None);
                _accountsPage_AccountsGrid.KeyActionMappings.Add(actionMap);

                _accountsPage_AccountsGrid.Refresh();
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Limits the grid to one column and one row scroll region, and allows only single cell
        /// selection by click. There are no row selectors and no row or column selection.
        /// </summary>
        private void SetupAccountsGridDisplayLayout()
        {
            try
            {
                _accountsPage_AccountsGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
                _accountsPage_AccountsGrid.DisplayLayout.MaxColScrollRegions = 1;
                _accountsPage_AccountsGrid.DisplayLayout.MaxRowScrollRegions = 1;
                _accountsPage_AccountsGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.Select;
                _accountsPage_AccountsGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
                _accountsPage_AccountsGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
                _accountsPage_AccountsGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;

                var overrides = _accountsPage_AccountsGrid.DisplayLayout.Bands[0].Override;
                overrides.CellClickAction = CellClickAction.CellSelect;
                overrides.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                overrides.SelectTypeCol = SelectType.None;
                overrides.SelectTypeRow = SelectType.None;
                overrides.TipStyleScroll = Infragistics.Win.UltraWinGrid.TipStyle.Hide;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Adds columns V1..Vn to band 0. The first column is captioned "Account #" and sorted
        /// ascending, the second is "Description", and the rest are right-aligned value columns.
        /// Each column gets an equal share of the grid width.
        /// </summary>
        private void SetupAccountsGridColumns()
        {
            try
            {
                var columns = _accountsPage_AccountsGrid.DisplayLayout.Bands[0].Columns;
                columns.ClearUnbound();

                // The count is at least three, so the width division below always has a nonzero
                // divisor. For example, a grid 600 wide with four columns gives 150 per column.
                _accountsPageData_columnCountNeeded = CountAccountsGridColumnsNeeded();
                var columnWidth = _accountsPage_AccountsGrid.Width / _accountsPageData_columnCountNeeded;

                for (int i = 0; i < _accountsPageData_columnCountNeeded; i++)
                {
                    var column = columns.Add("V" + (i + 1));

                    switch (i)
                    {
                        case 0:
                            AccountsGridHelper.InitializeColumn(column, "Account #", -1, columnWidth);
                            column.SortIndicator = SortIndicator.Ascending;
                            break;

                        case 1:
                            AccountsGridHelper.InitializeColumn(column, "Description", -2, columnWidth);
                            break;

                        default:
                            AccountsGridHelper.InitializeColumn(column, "V", 0, columnWidth);
                            column.CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                            break;
                    }
                }

                GaldalinTrace.WriteLineWithContext("AccountsGridColumns.Count=" + AccountsGridColumns.Count);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// For file imports the count is capped at prior periods plus three, but never exceeds the
        /// pasted column count. For example, 2 prior periods with 7 pasted columns gives Max(3,
        /// Min(5, 7)) = 5. A clipboard paste of 2 columns gives Max(3, 2) = 3.
        /// </summary>
        private int CountAccountsGridColumnsNeeded()
        {
            try
            {
                return Math.Max(3, (ImportSource == ImportSourceType.FileWithRunningBalances) ? Math.Min(_textFilePageData_NumberOfPriorPeriods + 3, _accountsPageData_clipboardTextColumnCount) : _accountsPageData_clipboardTextColumnCount);
            }
            catch (Exception ex)
            {
                throw;
            }

        }


        /// <summary>
        /// Offsets are scaled by _scaleFactor and rounded. With a height factor of 1.5 and a
        /// clipboard source, top is Round(97.5) = 98, and a group box 500 high gives a grid height
        /// of 500 - 120 - 98 = 282.
        /// </summary>
        private void RepositionAccountsGrid()
        {
            try
            {
                var resizableControlsTop = ImportSource switch
                {
                    ImportSourceType.ClipboardWithRunningBalances => (int)Math.Round(65F * _scaleFactor.Height),
                    ImportSourceType.FileWithRunningBalances => (int)Math.Round(28F * _scaleFactor.Height),
                    _ => 0,
                };

                _accountsPage_AccountsGrid.Top = resizableControlsTop;
                _accountsPage_AccountsGrid.Height = _accountsPage_PageGroupBox.Height - (int)Math.Round(80F * _scaleFactor.Height) - resizableControlsTop;
                _accountsPage_AccountsGrid.Width = _accountsPage_PageGroupBox.Width - (int)Math.Round(33F * _scaleFactor.Width);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Returns whether the grid was filled. It shows and enables controls for the import
        /// source, rebuilds the grid, and then fills and validates it while the grid's updates are
        /// suspended.
        /// </summary>
        private bool LoadPage_AccountsPage()
        {
            using ScopeWaitCursor wc = new(this);
            try
            {
                // The _inUse_ fields point at this page's combo boxes. The round-by box stays
                // disabled unless the source is a file.
                _inUse_RoundByComboBox = _accountsPage_RoundByComboBox;
                _inUse_RoundByComboBox.Enabled = false;

                _inUse_RoundingAccountComboBox = null;
                _inUse_EngagementTrialBalanceComboBox = _accountsPage_EngagementTrialBalanceComboBox;

                _accountsPage_PageGroupBox.Text = GetFormText(FormId, (ImportSource == ImportSourceType.ClipboardWithRunningBalances) ? MessageId.Import_AccountsPage_GroupBox_Caption_AccountDetails : MessageId.Import_AccountsPage_GroupBox_Caption_RunningBalances);

                switch (ImportSource)
                {
                    case ImportSourceType.ClipboardWithRunningBalances:
                        _bottomPane_BackButton.Visible = false;
                        _bottomPane_BackButton.Enabled = false;

                        _accountsPage_EngagementTrialBalanceComboBox.Visible = true;
                        _accountsPage_EngagementTrialBalanceComboBox.Enabled = true;

                        PopulateTrialBalanceComboBox(_accountsPage_EngagementTrialBalanceComboBox, _binderGuid, _initialWorkpaperGuid);
                        break;

                    case ImportSourceType.FileWithRunningBalances:
                        _bottomPane_BackButton.Visible = true;
                        _bottomPane_BackButton.Enabled = true;

                        _accountsPage_EngagementTrialBalanceComboBox.Visible = false;
                        _accountsPage_EngagementTrialBalanceComboBox.Enabled = false;

                        _inUse_RoundByComboBox.Enabled = true;

                        break;
                }

                // The rounding account flag is cleared on every load, before the grid is rebuilt.
                _createRoundingAccount = false;
                SetupAccountsGrid();

                bool accountsGridPopulated = false;

                UltraGridExtensions.SuspendFor(_accountsPage_AccountsGrid, g =>
                {
                    accountsGridPopulated = PopulateAccountsGrid();
                    if (accountsGridPopulated)
                    {
                        ValidateAccountsGrid();
                        RoundingHelper.PopulateRoundByComboBox(_accountsPage_RoundByComboBox);
                        _accountsPage_RoundByComboBox.SelectedIndex = 0;

                        // For a clipboard source, Next is enabled only once an engagement trial
                        // balance is selected in the combo box. For a file source it is always
                        // enabled.
                        _bottomPane_NextButton.Enabled = (ImportSource != ImportSourceType.ClipboardWithRunningBalances) || (_accountsPage_EngagementTrialBalanceComboBox.SelectedIndex != -1);

                        if (_accountsPage_AccountsGrid.Rows.Count > 0)
                        {
                            _accountsPage_AccountsGrid.Rows[0].Activate();
                            _bottomPane_NextButton.Select();
                        }
                    }
                    // Styles are adjusted even when population fails, so the grid shown matches
                    // its current rows.
                    AdjustAccountsGridStyles();
                });

                return accountsGridPopulated;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Fills the grid from the stored text. On success it applies the first two columns' roles
        /// and resizes the columns to their content.
        /// </summary>
        private bool PopulateAccountsGrid()
        {
            try
            {
                bool result = false;
                UltraGridExtensions.SuspendFor(_accountsPage_AccountsGrid, g =>
                {
                    result = PopulateAccountsGridFromClipboardText(_textFilePage_CommaDelimitedRadioButton.Checked);

                    if (result)
                    {
                        // Column captions were just reset to "V" during population, so the first
                        // two columns are reassigned here, using the same -1 and -2 values given
                        // to InitializeColumn.
                        HandleMenuItemNonBalance("-1", "Account #", AccountsGridColumns[0]);
                        HandleMenuItemNonBalance("-2", "Description", AccountsGridColumns[1]);

                        UltraGridHelper.AutoResizeColumns(_accountsPage_AccountsGrid);

                        _accountsPage_AccountsGrid.Refresh();

                        // A fresh load starts with no pending header change.
                        _accountsPageData_gridHeaderChanged = false;
                    }
                });
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// commaDelimited only chooses which error message is shown; the text is always split on
        /// tabs further down.
        /// </summary>
        private bool PopulateAccountsGridFromClipboardText(bool commaDelimited)
        {
            try
            {
                string clipboardText = _accountsPageData_clipboardText;

                // Stops with a message when there are too few columns or no rows. In that case the
                // grid keeps the empty source set by SetupAccountsGrid.
                if (_accountsPageData_columnCountNeeded <= 1 || _accountsPageData_clipboardTextRowCount == 0)
                {
                    ErrorHandler.DisplayMessageBox((commaDelimited) ? MessageId.AccountsGrid_Populate_CommaDelimited_OnlyOneColumn : MessageId.AccountsGrid_Populate_Tabbed_OnlyOneColumn);
                    return false;
                }

                _clipBoardDataTable = PopulateAccountDetailsFromClipboard(clipboardText, _accountsPageData_columnCountNeeded);
                // The deep copy keeps the parsed values as they were before any edits made through
                // the bound grid.
                _clipBoardDataTableOriginal = _clipBoardDataTable.DeepClone();

                _accountsPage_AccountsGrid.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
                // Binding the table replaces the unbound columns with the table's V1..Vn and rowid
                // columns.
                _accountsPage_AccountsGrid.DataSource = _clipBoardDataTable;

                if (_clipBoardDataTable.Rows.Count > 0 && (_accountsPage_AccountsGrid.ActiveRow == null))
                {
                    _accountsPage_AccountsGrid.ActiveRow = _accountsPage_AccountsGrid.Rows[0];
                }

                // rowid exists in every table built by PopulateAccountDetailsFromClipboard, so
                // First finds it. It is hidden because it only keys rows.
                var rowIdColumn = _accountsPage_AccountsGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().First(c => c.Key == "rowid");
                rowIdColumn.Hidden = true;

                foreach (var column in AccountsGridColumns)
                {
                    column.Header.Caption = "V";
                }

                return true;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Builds string columns V1..V{columnsNeeded} and then an int rowid column. Because the
        /// table starts with no key, rowid becomes its only primary key column.
        /// </summary>
        private DataTable PopulateAccountDetailsFromClipboard(string clipboardText, int columnsNeeded)
        {
            try
            {
                var clipboardDataTable = new DataTable();

                for (var i = 1; i <= columnsNeeded; i++)
                {
                    var columnName = string.Format("{0}{1}", "V", i);
                    clipboardDataTable.Columns.Add(columnName);
                }

                DataColumn rowIdColumn = new("rowid", typeof(int));
                clipboardDataTable.Columns.Add(rowIdColumn);
                var keyColumns = clipboardDataTable.PrimaryKey.ToList();
                keyColumns.Add(rowIdColumn);
                clipboardDataTable.PrimaryKey = keyColumns.ToArray();

                var delimiters = new char[] { ' ' };
                int rowId = 0;
                // rowid is added last, so its ordinal equals columnsNeeded.
                var rowIdColumnIndex = clipboardDataTable.Columns.Cast<DataColumn>().Last().Ordinal;

                // Only spaces are trimmed. Lines that are blank after trimming add no row, but
                // rowId still advances, so rowid keeps each line's position in the text. For
                // example, "A\r\n\r\nB" yields rows with rowid 0 and 2.
                foreach (var textRow in Regex.Split(clipboardText, "\r\n"))
                {
                    var textRowClean = textRow.Trim(delimiters);
                    if (textRowClean.Length > 0)
                    {
                        PopulateAccountDetailsRowFromClipboard(columnsNeeded, textRowClean, clipboardDataTable, rowId, rowIdColumnIndex);
                    }

                    rowId++;
                }

                return clipboardDataTable;
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Splits one line on tabs and cleans each value with its zero-based position, fills at
        /// most columnsNeeded cells, and pads the rest with empty strings.
        /// </summary>
        private void PopulateAccountDetailsRowFromClipboard(int columnsNeeded, string textRow, DataTable clipboardDataTable, int rowId, int rowIdColumnIndex)
        {
            try
            {
                int colIndex = 0;
                // Select is lazy, so colIndex advances as the loop below enumerates. Values beyond
                // columnsNeeded are still cleaned, then dropped.
                IEnumerable<string> values = textRow.Split('\t').Select(t => t.CleanupClipboardTextValue(colIndex++));

                var newRow = clipboardDataTable.NewRow();
                var valueColumnIndex = 0;
                foreach (var value in values)
                {
                    if (valueColumnIndex < columnsNeeded)
                    {
                        newRow[valueColumnIndex++] = value;
                    }
                }

                // Pads short lines. For example, with four columns the line "100\tCash\t50" fills
                // V1 to V3, and V4 becomes empty.
                while (valueColumnIndex < columnsNeeded)
                {
                    newRow[valueColumnIndex++] = string.Empty;
                }

                newRow[rowIdColumnIndex] = rowId;

                clipboardDataTable.Rows.Add(newRow);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
