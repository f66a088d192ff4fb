// IsStringEqual, the string comparison extension that 114 calls (as do many other parts: it belongs in the common
// library) but that is declared nowhere in the tree. Internal here, so that it clashes with no other part's copy.
using System;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    internal static class StringExtensions
    {
        /// <summary>Equal ignoring case; two nulls are equal.</summary>
        internal static bool IsStringEqual(this string value, string other)
        {
            return string.Equals(value, other, StringComparison.OrdinalIgnoreCase);
        }
    }
}
