using System.Data;
using Galdalin.TrialBalance.Import.AccountsGrid;
using Galdalin.TrialBalance.Import.Helpers;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Infragistics.Win.UltraWinGrid;
using Xunit;

namespace Galdalin.TrialBalance.Import.Tests
{
    public class AccountsGridTests
    {
        // The wizard's accounts page: the imported accounts bound to the grid, rows coloured by the column errors the
        // validation left on them, an account looked up by number and a balance column reformatted in place.
        [Fact]
        public void Imported_accounts_are_coloured_by_their_errors_found_by_number_and_their_balances_reformatted()
        {
            var table = new DataTable();
            table.Columns.Add("Account");
            table.Columns.Add("Description");
            table.Columns.Add("Balance");
            table.Rows.Add("1000", "Cash", "1234.5-");
            table.Rows.Add("2000", "", "abc");
            // The column errors are set on the DataRow before binding, and the colorizer reads
            // them through the grid rows.
            table.Rows[1].SetColumnError(1, "Blank");
            table.Rows[1].SetColumnError(2, "Invalid");

            using (var grid = new UltraGrid())
            {
                grid.DataSource = table;
                AccountsGridHelper.InitializeColumn(grid.DisplayLayout.Bands[0].Columns[2], "Balance", 1, 80);
                Assert.Equal(2, AccountsGridHelper.GetBalanceColumnIndex(grid, TrialBalanceType.AccountBalanceUnadjusted));
                Assert.Equal(-1, AccountsGridHelper.GetBalanceColumnIndex(grid, TrialBalanceType.AccountBalance));

                RowColorizer.ColorizeRows(grid.Rows, 3);
                Assert.Same(RowColorizer.ValidRow, grid.Rows[0].Cells[2].Appearance);
                Assert.Same(RowColorizer.ValidRow, grid.Rows[1].Cells[0].Appearance);
                Assert.Same(RowColorizer.BlankRow, grid.Rows[1].Cells[1].Appearance);
                Assert.Same(RowColorizer.InvalidRow, grid.Rows[1].Cells[2].Appearance);

                Assert.True(AccountsGridHelper.IsAccountInAccountsGrid(grid, "2000"));
                // An exact account match is needed: "200" is not found, though "2000" begins with
                // it.
                Assert.False(AccountsGridHelper.IsAccountInAccountsGrid(grid, "200"));
                Assert.False(AccountsGridHelper.DoesColumnContainNumericsOnly(2, grid.Rows));

                table.Rows[1]["Balance"] = " ";
                // A blank-only cell counts as numeric, while "abc" does not.
                Assert.True(AccountsGridHelper.DoesColumnContainNumericsOnly(2, grid.Rows));
                // Column 0 is reformatted in place: the account "1000" is read as a balance of
                // 1000 and written back formatted.
                AccountsGridHelper.FormatBalancesInColumn(grid, 0);
                Assert.Equal(BalanceFormatter.FormatBalanceForAccountsGrid(1000m), table.Rows[0]["Account"]);
                // Only empty or blank cells become "0"; "1234.5-" is left as it is.
                UltraGridHelper.TransformEmptyIntoZero(grid, 2);
                Assert.Equal("0", table.Rows[1]["Balance"]);
                Assert.Equal("1234.5-", table.Rows[0]["Balance"]);
            }
        }
    }
}
