// string.ToDouble(), which TrialBalanceDataQuery calls on a flag's text and which no part declares: the number the
// text holds, 0 where it holds none.
using System.Globalization;

namespace Galdalin.TrialBalance.Commands
{
    internal static class StringExtensions
    {
        public static double ToDouble(this string value)
        {
            double result;
            return double.TryParse(value, NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? result : 0;
        }
    }
}
