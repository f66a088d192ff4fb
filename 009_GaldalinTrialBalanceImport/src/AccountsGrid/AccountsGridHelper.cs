/*
 * Provides static helpers for the Infragistics accounts grid. They locate band-0 columns by
 * caption or by the tag strings from AccountsGridColumnTag, search rows for an account number, and
 * reformat balance cells. They also build blank values for a new row, manage row selection after a
 * mouse click, and decide which optional columns an import source supports. Account number and
 * description sit at the fixed column indexes 0 and 1. The other cleaners and lookups rely on
 * those positions.
 */
using System;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    internal class AccountsGridHelper
    {
        public const string RowIdColumnName = "rowid";

        internal const int AccountNumberColumnIndex = 0;

        internal const int AccountDescriptionColumnIndex = 1;

        internal const string RoundingAccountRowDescription = "new";

        internal static bool IsAccountInAccountsGrid(UltraGrid grid, string account)
        {
            var bFound = false;

            grid.SuspendFor(g =>
            {
                // The comparison uses the cell's display text with C# string equality, which is
                // exact and case-sensitive. Any stops at the first matching row.
                bFound = g.Rows.Any(r => account == r.Cells[AccountNumberColumnIndex].Text);
            });

            return bFound;
        }

        static public int GetColumnIndexByCaption(UltraGrid accountsGrid, string caption)
        {
            // Returns the index of the first band-0 column whose header caption matches exactly,
            // or -1 when none does.
            foreach (var column in accountsGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>().Where(column => column.Header.Caption == caption))
            {
                return column.Index;
            }

            return -1;
        }

        static public int GetColumnIndexByTag(UltraGrid accountsGrid, string tag)
        {
            var columns = accountsGrid.DisplayLayout.Bands[0].Columns.Cast<UltraGridColumn>();

            // Untagged columns are skipped. DefaultIfEmpty(-1) makes First return -1 instead of
            // throwing when nothing matches. Tags are compared through ToString, so an int tag 1
            // set by InitializeColumn matches the constant "1".
            var iIndex = columns.Where(c => c != null).Where(c => c.Tag != null).Where(c => c.Tag.ToString() == tag).Select(c => c.Index).DefaultIfEmpty(-1).First();

            return iIndex;
        }

        public static int GetBalanceColumnIndex(UltraGrid accountsGrid, TrialBalanceType trialBalanceType)
        {
            // An AccountBalanceUnadjusted trial balance looks up the column tagged AccountBalance
            // ("1"). Every other type looks up the column tagged AccountBalanceUnadjusted ("3").
            var columnIndex = trialBalanceType == TrialBalanceType.AccountBalanceUnadjusted
                                  ? AccountsGridColumnTag.AccountBalance
                                  : AccountsGridColumnTag.AccountBalanceUnadjusted;

            return GetColumnIndexByTag(accountsGrid, columnIndex);
        }

        public static void InitializeColumn(UltraGridColumn column, string caption, int tag, int colWidth)
        {
            column.Header.Caption = caption;
            // The tag is stored as an int. Tag lookups compare its ToString text against the
            // string constants.
            column.Tag = tag;
            column.Width = colWidth;
            column.Hidden = false;
        }

        /// <summary>
        /// Reformats every balance in the given column for display in the accounts grid.
        /// </summary>
        public static void FormatBalancesInColumn(UltraGrid grid, int columnIndex)
        {
            grid.SuspendFor(g =>
            {
                // columnIndex must exist in every row. Each cell's text is parsed into a balance
                // and written back in the grid's display format.
                foreach (var cell in g.Rows.Select(row => row.Cells[columnIndex]))
                {
                    var value = Convert.ToString(cell.Value);
                    var balance = BalanceFormatter.ExtractBalanceFromString(value);
                    cell.Value = BalanceFormatter.FormatBalanceForAccountsGrid(balance);
                }
            });
        }

        static internal bool SupportsFundColumn(TrialBalanceType trialBalanceType, ImportSourceType importSourceType)
        {
            // The fund column requires both the AccountBalance type and the
            // NonProfitCloudTrialBalanceAccounts source. Group columns depend on the source alone.
            return trialBalanceType == TrialBalanceType.AccountBalance &&
                   importSourceType == ImportSourceType.NonProfitCloudTrialBalanceAccounts;
        }

        static internal bool SupportsGroupColumns(ImportSourceType importSourceType)
        {
            return importSourceType == ImportSourceType.NonProfitCloudTrialBalanceAccounts;
        }

        static internal string[] InitializeEmptyCellValues(UltraGrid accountsGrid)
        {
            // There is one slot for each band-0 column, so the array lines up with column indexes.
            var dataColumnCount = accountsGrid.DisplayLayout.Bands[0].Columns.Count;

            var newValues = new string[dataColumnCount];

            var columnTypeHelper = new AccountsGridColumnTypeHelper(accountsGrid);

            for (var i = 0; i < dataColumnCount; i++)
            {
                // Balance columns start as a formatted zero so a new row shows a balance, while
                // text columns start empty.
                if (columnTypeHelper.GetColumnType(i) == AccountsGridColumnType.AccountBalance)
                {
                    newValues[i] = BalanceFormatter.FormatBalanceForAccountsGrid(0);
                }
                else
                {
                    newValues[i] = string.Empty;
                }
            }

            return newValues;
        }

        static internal void ResetSelectionOnMouseUp(UltraGrid accountsGrid)
        {
            if (accountsGrid.Selected == null)
            {
                return;
            }

            if (accountsGrid.Selected.Rows == null)
            {
                return;
            }

            // When a cell is being edited, the selection is left untouched so the edit is not
            // disturbed.
            if (accountsGrid.ActiveCell != null)
            {
                if (accountsGrid.ActiveCell.IsInEditMode)
                {
                    return;
                }
            }

            // Cell and row selections are cleared, and then only the active row, if there is one,
            // is reselected.
            accountsGrid.Selected.Cells.Clear();
            accountsGrid.Selected.Rows.Clear();

            if (accountsGrid.ActiveRow == null)
            {
                return;
            }

            accountsGrid.ActiveRow.Selected = true;
        }

        internal static bool DoesColumnContainNumericsOnly(int iCurrColumn, RowsCollection rows)
        {
            try
            {
                // Blank cells count as numeric, and an empty row collection gives true. Any
                // exception while reading cells, such as an out-of-range column index, yields
                // false.
                return rows.Select(row => Convert.ToString(row.Cells[iCurrColumn].Value).Trim())
                    .All(value => String.IsNullOrEmpty(value) || NumericHelper.IsNumeric(value.ToString()));
            }
            catch
            {
                return false;
            }
        }
    }
}
