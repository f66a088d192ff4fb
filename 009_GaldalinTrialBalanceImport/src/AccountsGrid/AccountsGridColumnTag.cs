/*
 * Defines the string tags stored on accounts grid columns, along with helpers that build, read and
 * test them. Balance columns use positive numeric strings and text columns use negative ones. A
 * grouping-list tag is a type prefix followed by the list's numeric id. BuildForGroupingList
 * composes such a tag, and GetColumnHeadingTagId and GetGroupingListIntId recover the id after the
 * period.
 */
using System.Linq;
using Galdalin.TrialBalance.BL.Annotations;
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Import.Helpers;

namespace Galdalin.TrialBalance.Import.AccountsGrid
{
    class AccountsGridColumnTag
    {
        //Number columns
        public const string AccountBalanceUnadjusted = "3";
        public const string AccountBalance = "1";
        public const string None = "0";

        //Text columns
        public const string AccountNumber = "-1";
        public const string AccountDescription = "-2";

        public const string FundIndex = "-3";

        //Grouping List (Group) lists
        public const string GroupIndex = "G.";
        public const string SubgroupIndex = "SGX.";

        internal static string BuildForGroupingList(int groupingListId, AccountsGridColumnType columnType)
        {
            return string.Concat(columnType.GetStringValue(), groupingListId);
        }

        internal static string GetColumnHeadingTagId(string tagValue)
        {
            if (string.IsNullOrEmpty(tagValue))
            {
                return string.Empty;
            }

            if (tagValue.Contains('.'))
            {
                // Only the text after the first period is returned, so "SGX.12" yields "12".
                var ichPeriod = tagValue.IndexOf('.');
                return tagValue.Substring(ichPeriod + 1);
            }

            return string.Empty;
        }

        internal static bool CheckColumnHeadingTagType(AccountsGridColumnType columnType, string tag)
        {
            if (string.IsNullOrEmpty(tag))
            {
                return false;
            }

            if (columnType == AccountsGridColumnType.AccountBalance)
            {
                // Any positive integer tag counts as a balance column, so both "1" and "3" match.
                // The tag must parse as an integer here, because Convert.ToInt32 throws
                // FormatException otherwise.
                return System.Convert.ToInt32(tag) > 0;
            }

            // Every other type matches by an ordinal substring search for the type's string value
            // anywhere in the tag.
            return tag.IndexOf(columnType.GetStringValue(), System.StringComparison.Ordinal) != -1;
        }

        internal static int GetGroupingListIntId([NotNull] string tag)
        {
            // The tag needs digits after a period, because int.Parse throws on the empty string
            // returned for tags without one.
            return int.Parse(GetColumnHeadingTagId(tag));
        }
    }
}
