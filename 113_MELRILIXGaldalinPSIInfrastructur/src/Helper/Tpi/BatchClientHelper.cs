using System.Configuration;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Helper.Tpi
{
    /// <summary>
    /// Batch Client Helper Class
    /// </summary>
    public class BatchClientHelper
    {
        /// <summary>
        /// Checks if on premise.
        /// </summary>
        /// <returns>TRUE if the install is on premise, else FALSE</returns>
        public static bool CheckIfOnPremise()
        {
            bool isOnPremise = false;
            bool isOpFlagConfigured = false;

            // Either setting can mark the install as on premise: OPInstall parsed as a bool, or
            // PlatformFlg equal to "OP" in any letter case.
            string isOpFlag = ConfigurationManager.AppSettings["OPInstall"];

            // A missing or unparsable OPInstall leaves this false, because TryParse sets its out
            // value to false on failure.
            bool.TryParse(isOpFlag, out isOpFlagConfigured);

            bool isPlatformFlagConfigured = false;

            string platformFlag = ConfigurationManager.AppSettings["PlatformFlg"];

            if (!string.IsNullOrEmpty(platformFlag))
            {
                isPlatformFlagConfigured = platformFlag.ToUpperInvariant().Equals("OP");
            }

            // OPInstall=true wins outright. Otherwise the result rests on PlatformFlg alone.
            isOnPremise = (true == isOpFlagConfigured) ? true : isPlatformFlagConfigured;

            return isOnPremise;
        }
    }
}
