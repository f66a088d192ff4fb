/*
 * String helpers that return a default instead of failing on null or unparsable input.
 */
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class StringExtensions
    {
        public static string Left(this string text, int length)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            // Take stops at the string's end, so Left("abc", 5) gives "abc", and a length of zero
            // or less gives "".
            return new string(text.Take(length).ToArray());
        }

        public static bool ToBool(this string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return false;
            // TryParse accepts only "true" or "false", in any case. Text such as "1" or "yes"
            // falls through to false.
            if (bool.TryParse(text, out var b))
                return b;
            return false;
        }
    }
}
