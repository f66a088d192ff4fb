/*
 * Holds an accounts grid's cell values as string-array rows, a type per column, the fund column
 * index, grouping coordinates and balance column details, all as settable properties.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Import.Enums;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    internal class AccountsGridResult : IAccountsGridResult
    {
        public List<AccountsGridGroupingListCoordinates> ListGroupingColumnIdLocation { get; set; }
        public int FundColumnIndex { get; set; }
        public List<string[]> GridCellValues { get; set; }
        public AccountsGridColumnType[] ColumnTypes { get; set; }

        public string BalanceColumnList { get; set; }
        public int IndexOfFirstBalanceColumn { get; set; }
    }
}
