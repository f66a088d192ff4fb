using Microsoft.VisualBasic;
using System;
using System.Globalization;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Helpers
{
    /// <summary>
    /// Helpers dealing with the account subgroup
    /// </summary>
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public static class SubgroupHelper
    {
        /// <summary>
        /// Verifies that a subgroup is in the format 100.210
        /// Returns true if '.' is found and there are no more '.' after the first encounter.
        /// This verifies that the part after the dot can be converted to a number
        /// </summary>
        /// <returns>Boolean True if Subgroup is valid, False if not valid</returns>
        public static bool IsValidSubgroup(string str)
        {
            // For "100.210", IndexOf returns 3, so n is 4 and the suffix taken below is "210".
            // When there is no dot, n is 0 and the method returns false. A null str throws.
            int n = str.IndexOf('.') + 1;
            if (n != 0)
            {
                var suffix = Strings.Right(str, (str.Length - n));
                // A second dot anywhere after the first makes the subgroup invalid. Because
                // parsing uses NumberStyles.Any with the current culture, suffixes such as " 2",
                // "1e3" or ones with a currency symbol also count as numeric. An empty suffix, as
                // in "100.", fails to parse.
                if (suffix.IndexOf('.') < 0 && double.TryParse(suffix, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out _))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
