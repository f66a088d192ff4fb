/*
 * Describes a parsed accounts grid: the raw cell rows, the column types, where the fund and
 * grouping columns sit, and the balance columns.
 */
using Galdalin.TrialBalance.Import.Enums;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    public interface IAccountsGridResult
    {
        List<AccountsGridGroupingListCoordinates> ListGroupingColumnIdLocation { set; get; }

        int FundColumnIndex { set; get; }

        List<string[]> GridCellValues { set; get; }
        AccountsGridColumnType[] ColumnTypes { set; get; }
        string BalanceColumnList { set; get; }
        /// <summary>
        /// Get-only, unlike every other member here.
        /// </summary>
        int IndexOfFirstBalanceColumn { get; }
    }
}
