/*
 * Keeps process-wide culture settings in static fields: a current culture starting as en-US, the
 * invariant culture, and a country code taken from the current culture whenever it is set.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    internal class GlobalizationHelper
    {
        private static System.Globalization.CultureInfo culInfo = new System.Globalization.CultureInfo("en-US");
        private static System.Globalization.CultureInfo invariantCulInfo = System.Globalization.CultureInfo.InvariantCulture;
        private static string currentCountry;

        internal static string CurrentCountry { get { return currentCountry; } }
        internal static System.Globalization.CultureInfo CurrentCultureInfo
        {
            get
            {
                return culInfo;
            }
            set
            {
                culInfo = value;
                // The country is the culture name after its first three characters, so "en-US"
                // gives "US"; before any set, CurrentCountry is null.
                currentCountry = culInfo.Name.Substring(3);
            }
        }
        internal static System.Globalization.CultureInfo InvariantCultureInfo
        {
            get
            {
                return invariantCulInfo;
            }
        }
        internal static string ProductName { get { return string.Empty; } }
    }
}
