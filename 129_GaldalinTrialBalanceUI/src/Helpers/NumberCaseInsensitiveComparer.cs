/*
 * Compares values case-insensitively as CaseInsensitiveComparer does, except that two non-empty
 * strings made only of the digits 0-9 are compared by numeric value when NumericSort is true.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using LanteLio.RefactoringTask;

namespace Galdalin.TrialBalance.UI.Helpers
{
    [MoveToCommonLibrary]
    internal class NumberCaseInsensitiveComparer : CaseInsensitiveComparer
    {
        private bool NumericSort { get; set; }

        public NumberCaseInsensitiveComparer(bool numericSort = true)
        {
            NumericSort = numericSort;
        }

        /// <summary>
        /// This hides the base method rather than overriding it. Only calls made through a
        /// NumberCaseInsensitiveComparer reference get the numeric rule; calls through a
        /// CaseInsensitiveComparer or IComparer reference use plain text comparison.
        /// </summary>
        public new int Compare(object x, object y)
        {
            int compare;
            string X = x as string;
            string Y = y as string;
            if (!string.IsNullOrEmpty(X) && !string.IsNullOrEmpty(Y) && IsWholeNumber(X) && IsWholeNumber(Y) && NumericSort)
            {
                // Digit-only strings are compared by value without conversion, so any length works.
                compare = CompareDigits(X, Y);
            }
            else
            {
                // Empty strings, non-strings and values containing any other character, such as
                // "-5" or "1.5", are compared as text.
                compare = base.Compare(x, y);
            }
            return compare;
        }

        private static int CompareDigits(string a, string b)
        {
            // Leading zeros are stripped so the longer remainder is the larger number. For "007"
            // against "10", "7" is shorter than "10", giving -1. "0" and "00" both become empty
            // and compare equal.
            string ta = a.TrimStart('0');
            string tb = b.TrimStart('0');
            if (ta.Length != tb.Length)
                return ta.Length.CompareTo(tb.Length);
            return Math.Sign(string.CompareOrdinal(ta, tb));
        }

        private bool IsWholeNumber(string strNumber)
        {
            Regex objNotWholePattern = new Regex("[^0-9]");
            return !objNotWholePattern.IsMatch(strNumber);
        }
    }
}
