/*
 * Supplies the fixed header texts for the accounts grid columns. It also builds captions for
 * grouping-list columns by joining the list name with the group or subgroup label, so "Region"
 * with Subgroup gives "Region - Subgroup Index".
 */
using Galdalin.TrialBalance.Import.Enums;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    internal class AccountsGridColumnCaption
    {
        internal const string AccountNumber = "Account #";
        internal const string AccountDescription = "Description";
        internal const string FundIndex = "Fund Index";
        internal const string GroupIndexMenuText = "Group Index";
        internal const string SubgroupIndexMenuText = "Subgroup Index";

        internal const string V = "V";

        internal const string None = "None";

        internal static string BuildForGroupingList(string groupingListName,
            AccountsGridColumnType columnType)
        {
            switch (columnType)
            {
                case AccountsGridColumnType.Subgroup:
                    return groupingListName + " - " + SubgroupIndexMenuText;
                case AccountsGridColumnType.Group:
                    return groupingListName + " - " + GroupIndexMenuText;
                // Any column type other than Group or Subgroup gets an empty caption.
                default:
                    return string.Empty;
            }
        }
    }
}
