// The string and number helpers 103's reports call as extension methods (FindAfter, Find_Before, ToStringInvariant,
// IsValidGuid), declared nowhere in the tree under these forms: they do what the tree's own helpers of those names do
// (117's GlobalFunctions.FindAfter/Find_Before) or what the names say (invariant-culture text, a parsable GUID).
using System;
using System.Globalization;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    internal static class StringExtensions
    {
        public static string FindAfter(this string text, string finding)
        {
            return GlobalFunctions.FindAfter(text, finding);
        }

        public static string Find_Before(this string text, string finding)
        {
            return GlobalFunctions.Find_Before(text, finding);
        }

        public static string ToStringInvariant(this int value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public static bool IsValidGuid(this string text)
        {
            Guid guid;
            return Guid.TryParse(text, out guid);
        }
    }
}
