/*
 * Reads the brand flag, locale and product ID from registry values once, in the static constructor
 * that runs before the class is first used. Each read passes a fallback default. Private setters
 * keep the values fixed afterwards, so registry changes made while the process runs are not seen.
 */
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class LocalizerRegKeys
    {
        private const bool _hasBrandIdDefault = false;
        private const string _tbProductIdDefault = "100";
        private const string _localeDefault = "en-US";

        public static bool HasBrandId { get; private set; }
        public static string Locale { get; private set; }
        public static string ProductId { get; private set; }

        static LocalizerRegKeys()
        {
            //For localization, pick up the locale from the HKLM key along with the "BrandID" key.
            HasBrandId = RegistryHelper.GetBoolSafely(RegKeys.HKLM_ENGAGEMENT30, "BrandID", _hasBrandIdDefault);
            Locale = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "Locale", _localeDefault);
            ProductId = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "TBProductID", _tbProductIdDefault);           
        }
    }
}
