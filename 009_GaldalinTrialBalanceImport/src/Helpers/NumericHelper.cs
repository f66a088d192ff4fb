/*
 * Tests whether text parses as a double under a culture, the current one by default.
 */
using System;
using System.Globalization;
using PostSharp.Aspects;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import.Helpers
{
    internal class NumericHelper {
        public static bool IsNumeric(string text) {
            return IsNumeric(text, CultureInfo.CurrentCulture);
        }

        public static bool IsNumeric(string text, CultureInfo cultureInfo) {
            double retNum;
            // NumberStyles.Any admits currency symbols, grouping, exponents and parentheses, so
            // "$1,234.50" counts as numeric under en-US.
            return Double.TryParse(text, System.Globalization.NumberStyles.Any, cultureInfo.NumberFormat, out retNum);
        }
    }
}
