using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// Constant holder for locale tags compared against the upper-cased registry value, and for
    /// Windows LCIDs.
    /// </summary>
    public class Locale
    {
        public const int ENGLISHUSALCID = 1033;
        /// <summary>
        /// The LCID that RegionalSetting checks to switch EN-CA to French Canada.
        /// </summary>
        public const int FRENCHCANADALCID = 3084;

        public const string ENGLISHCANADA = "EN-CA";
        public const string ENGLISHUS = "EN-US";
        public const string ENGLISHAUS = "EN-AU";

        [ExceptionTrace]
        public Locale()
        { }
    }
}
