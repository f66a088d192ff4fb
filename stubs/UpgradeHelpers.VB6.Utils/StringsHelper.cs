// Stands in for UpgradeHelpers.VB6.Utils.StringsHelper (UpgradeHelpers.VB6.Utils.dll of the VB6 upgrade tool): the
// VB6 string functions. Only the members the parts call; partial so that other parts add theirs in own files.
namespace UpgradeHelpers.VB6.Utils
{
    public static partial class StringsHelper
    {
        /// <summary>VB6 Format(expression, style).</summary>
        public static string Format(object expression, string style)
        {
            return Microsoft.VisualBasic.Strings.Format(expression, style);
        }
    }
}
