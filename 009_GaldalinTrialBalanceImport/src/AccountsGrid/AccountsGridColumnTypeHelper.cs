namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    using System;
    using Infragistics.Win.UltraWinGrid;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.Import.Enums;
    using Galdalin.TrialBalance.Import.Helpers;

    /// <summary>
    /// Class Implementation of the AccountsGridColumnTypeHelper.
    /// </summary>
    /// <summary>
    /// Defines the <see cref="AccountsGridColumnTypeHelper" />.
    /// </summary>
    public class AccountsGridColumnTypeHelper
    {
        /// <summary>
        /// Defines the _grid.
        /// </summary>
        private readonly UltraGrid _grid;

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountsGridColumnTypeHelper" /> class.
        /// </summary>
        /// <param name="accountsGrid">The accounts grid<see cref="UltraGrid" />.</param>
        [ExceptionTrace]
        public AccountsGridColumnTypeHelper(UltraGrid accountsGrid)
        {
            // The grid is held by reference, so the instance overloads always read the grid's
            // current band 0 columns rather than a snapshot.
            _grid = accountsGrid;
        }

        /// <summary>
        /// The GetColumnTag.
        /// </summary>
        /// <param name="grid">The grid<see cref="UltraGrid" />.</param>
        /// <param name="columnIndex">The columnIndex<see cref="int" />.</param>
        /// <returns>The <see cref="string" />.</returns>
        [ExceptionTrace]
        public static string GetColumnTag(UltraGrid grid, int columnIndex) =>
            grid.DisplayLayout.Bands[0].Columns[columnIndex].Tag?.ToString();

        /// <summary>
        /// The GetColumnTag.
        /// </summary>
        /// <param name="columnIndex">The columnIndex<see cref="int" />.</param>
        /// <returns>The <see cref="string" />.</returns>
        [ExceptionTrace]
        public string GetColumnTag(int columnIndex) => GetColumnTag(_grid, columnIndex);

        /// <summary>
        /// The GetColumnType.
        /// </summary>
        /// <param name="grid">The grid<see cref="UltraGrid" />.</param>
        /// <param name="columnIndex">The columnIndex<see cref="int" />.</param>
        /// <returns>The <see cref="AccountsGridColumnType" />.</returns>
        [ExceptionTrace]
        public static AccountsGridColumnType GetColumnType(UltraGrid grid, int columnIndex) =>
            GetColumnTypeFromTag(GetColumnTag(grid, columnIndex));

        /// <summary>
        /// The GetColumnType.
        /// </summary>
        /// <param name="columnIndex">The columnIndex<see cref="int" />.</param>
        /// <returns>The <see cref="AccountsGridColumnType" />.</returns>
        [ExceptionTrace]
        public AccountsGridColumnType GetColumnType(int columnIndex) => GetColumnTypeFromTag(GetColumnTag(columnIndex));


        /// <summary>
        /// The GetColumnTypeFromTag.
        /// </summary>
        /// <param name="tag">The tag<see cref="string" />.</param>
        /// <returns>The <see cref="AccountsGridColumnType" />.</returns>
        [ExceptionTrace]
        public static AccountsGridColumnType GetColumnTypeFromTag(string tag)
        {
            // None is returned for a null or empty tag and for any tag that matches no rule below.
            var columnType = AccountsGridColumnType.None;

            if (!string.IsNullOrEmpty(tag))
            {
                // A tag that parses as a positive integer marks a balance column; zero or negative
                // numbers fall through to the prefix and name checks.
                if (int.TryParse(tag, out var result) && result > 0)
                {
                    columnType = AccountsGridColumnType.AccountBalance;
                }
                else if (tag.StartsWith(
                             EnumString.GetStringValue(
                                 AccountsGridColumnType.Group)))
                {
                    columnType = AccountsGridColumnType.Group;
                }
                else if (tag.StartsWith(
                             EnumString.GetStringValue(
                                 AccountsGridColumnType.Subgroup)))
                {
                    columnType = AccountsGridColumnType.Subgroup;
                }
                else if (Enum.TryParse(tag, true, out AccountsGridColumnType parsedColumnType)
                         && Enum.IsDefined(typeof(AccountsGridColumnType), parsedColumnType))
                {
                    columnType = parsedColumnType;
                }
            }

            return columnType;
        }
    }
}
