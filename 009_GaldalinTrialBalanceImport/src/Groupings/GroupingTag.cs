/*
 * Builds grouping tags from a one-letter prefix ("g" for external, "e" for engagement), the group
 * index and an optional subgroup after "$". It also splits such strings back apart. The split
 * helpers catch every exception and return an empty string instead.
 */
namespace Galdalin.TrialBalance.Import.Groupings
{
    using System;

    using Galdalin.CommonLibrary.Extensions;
    using Galdalin.TrialBalance.Infrastructure;

    internal static class GroupingTag
    {
        const string PrefixExternal = "g";
        const string PrefixEngagement = "e";
        const string Separator = "$";

        internal static string FormatExternalGroupingTag(IGroupingIdentity grouping)
        {
            return FormatGroupingTag(grouping, PrefixExternal);
        }

        internal static string FormatEngagementGroupingTag(IGroupingIdentity grouping)
        {
            return FormatGroupingTag(grouping, PrefixEngagement);
        }

        static string FormatGroupingTag(IGroupingIdentity grouping, string prefix)
        {
            string input = string.Format("{0}{1}", prefix, grouping.GroupIndex);
            // The separator is added only for a non-empty subgroup. Group 5 with subgroup "" gives
            // "e5", and with "02" it gives "e5$02". A null subgroup is not equal to string.Empty,
            // so it gives "e5$".
            if (grouping.SubgroupIndex != string.Empty)
            {
                input += string.Format("{0}{1}", Separator, grouping.SubgroupIndex);
            }

            return input;
        }

        internal static string GetSubstringAfterDollarSign(string input)
        {
            try
            {
                // For input "e5$02", this returns the trimmed text "02" that follows the first
                // "$". A null input throws in Split, is caught, and gives an empty result.
                var elements = input.Split('$');
                string substring = elements.GetElementSafely(1).Trim();

                return substring;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        internal static string GetSubstringBeforeDollarSign(string input)
        {
            try
            {
                // Split always returns at least one element, so with no "$" the whole trimmed
                // input comes back. "e5$02" gives "e5".
                var elements = input.Split('$');
                string substring = elements[0].Trim();

                return substring;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
