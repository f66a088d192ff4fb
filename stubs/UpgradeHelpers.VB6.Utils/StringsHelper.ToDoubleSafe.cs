// Stands in for UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe (called by 103's legacy reports): VB6's Val-like
// safe conversion of a string to a double, which answers 0 where the text is no number.
using System.Globalization;

namespace UpgradeHelpers.VB6.Utils
{
    public static partial class StringsHelper
    {
        public static double ToDoubleSafe(string str)
        {
            double result;
            return double.TryParse(str, NumberStyles.Any, CultureInfo.CurrentCulture, out result) ? result : 0;
        }
    }
}
