namespace Galdalin.TrialBalance.Import.AccountsGrid;

using System.Collections.Generic;
using System.Linq;
using CommonLibrary;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Helpers;

/// <summary>
/// Class Implementation of the AccountsGridGroupingListCoordinates.
/// </summary>
public class AccountsGridGroupingListCoordinates
{
    /// <summary>
    /// Gets or sets the GroupingListIntId.
    /// </summary>
    [ExceptionTrace]
    public int GroupingListIntId { get; set; }

    /// <summary>
    /// Gets or sets the GroupingListId.
    /// </summary>
    [ExceptionTrace]
    public string GroupingListId { get; set; }

    /// <summary>
    /// Gets or sets the GroupColumnId.
    /// </summary>
    [ExceptionTrace]
    public int GroupColumnId { get; set; }

    /// <summary>
    /// Gets or sets the SubGroupColumnId.
    /// </summary>
    [ExceptionTrace]
    public int SubGroupColumnId { get; set; }

    /// <summary>
    /// Initializes a new instance of the <see cref="AccountsGridGroupingListCoordinates" /> class.
    /// </summary>
    /// <param name="groupingListIntId">The groupingListIntId<see cref="int" />.</param>
    /// <param name="groupColumnId">The groupColumnId<see cref="int" />.</param>
    /// <param name="subgroupColumnId">The subgroupColumnId<see cref="int" />.</param>
    [ExceptionTrace]
    public AccountsGridGroupingListCoordinates(int groupingListIntId, int groupColumnId, int subgroupColumnId)
    {
        GroupingListIntId = groupingListIntId;
        // GroupingListId is fixed to the string form of the integer id here; the setters can later
        // make the two disagree.
        GroupingListId = groupingListIntId.ToString();
        GroupColumnId = groupColumnId;
        SubGroupColumnId = subgroupColumnId;
    }

    /// <summary>
    /// The GetAll.
    /// </summary>
    /// <param name="accountsGridColumns">The accountsGridColumns<see cref="List{UltraGridColumn}" />.</param>
    /// <returns>The <see cref="IEnumerable{AccountsGridGroupingListCoordinates}" />.</returns>
    [FunctionTrace]
    [ExceptionDiscard]
    [ExceptionDisplay]
    [ExceptionTrace]
    internal static IEnumerable<AccountsGridGroupingListCoordinates> GetAll(List<UltraGridColumn> accountsGridColumns) =>
        accountsGridColumns.Cast<UltraGridColumn>().Select(column => GetGroupingListCoordinates(accountsGridColumns, column)).Where(coordinates => coordinates != null);

    /// <summary>
    /// The GetGroupingListCoordinates.
    /// </summary>
    /// <param name="accountsGridColumns">The accountsGridColumns<see cref="List{UltraGridColumn}" />.</param>
    /// <param name="column">The column<see cref="UltraGridColumn" />.</param>
    /// <returns>The <see cref="AccountsGridGroupingListCoordinates" />.</returns>
    [ExceptionTrace]
    private static AccountsGridGroupingListCoordinates? GetGroupingListCoordinates(List<UltraGridColumn> accountsGridColumns, UltraGridColumn column)
    {
        // A column with no tag is treated as an empty tag rather than throwing on ToString.
        var columnTag = (column.Tag ?? string.Empty).ToString();

        // Only group columns produce coordinates; every other column yields null and is dropped by
        // GetAll.
        if (!AccountsGridColumnTag.CheckColumnHeadingTagType(AccountsGridColumnType.Group, columnTag))
        {
            return null;
        }

        var groupingListIntId = AccountsGridColumnTag.GetGroupingListIntId(columnTag);

        // The subgroup partner is found by exact tag match, e.g. a group column with list id 3
        // pairs with the Subgroup prefix followed by "3".
        var subgroupTag = $"{EnumString.GetStringValue(AccountsGridColumnType.Subgroup)}{groupingListIntId}";

        var groupColumnIndex = column.Index;

        // When no column carries the matching subgroup tag, SubGroupColumnId is -1, so callers
        // must check it before indexing.
        var subgroupColumnIndex = GetSubgroupColumnIndex(accountsGridColumns, subgroupTag);

        return new AccountsGridGroupingListCoordinates(groupingListIntId, groupColumnIndex, subgroupColumnIndex);
    }

    /// <summary>
    /// The GetSubgroupColumnIndex.
    /// </summary>
    /// <param name="accountsGridColumns">The accountsGridColumns<see cref="List{UltraGridColumn}" />.</param>
    /// <param name="subgroupTag">The subgroupTag<see cref="string" />.</param>
    /// <returns>The <see cref="int" />.</returns>
    [ExceptionTrace]
    private static int GetSubgroupColumnIndex(List<UltraGridColumn> accountsGridColumns, string subgroupTag)
    {
        var subgroupColumnIndex = -1;

        // The first column with an equal tag wins, so a duplicated subgroup tag resolves to the
        // earliest one in the list.
        foreach (var column in accountsGridColumns)
        {
            var columnTag = (column.Tag ?? string.Empty).ToString();

            // Equals is ordinal and case-sensitive, unlike the case-insensitive enum name parse in
            // the column type helper.
            if (columnTag.Equals(subgroupTag))
            {
                subgroupColumnIndex = column.Index;

                break;
            }
        }

        return subgroupColumnIndex;
    }
}
