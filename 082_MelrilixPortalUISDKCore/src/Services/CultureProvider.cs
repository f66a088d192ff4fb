/*
 * Supplies the product's culture names from the application's appSettings. Each property reads its
 * key on every access and falls back to the en-US constant when that key is absent. The en-CA
 * constant is not used by either property.
 */
using System.Configuration;

namespace Melrilix.Portal.UI.SDKCore.Services
{
    /// <summary>
    /// Holds the culture name to be used by the product
    /// </summary>
    public static class CultureProvider
    {
        public const string ENGLISH_US = "en-US";
        public const string ENGLISH_CANADA = "en-CA";

        /// <summary>
        /// Gets the CultureName.
        /// </summary>
        public static string CultureName
        {
            get
            {
                // Only a missing key falls back to en-US; any configured value is returned as
                // written, without a check that it names a valid culture.
                if (ConfigurationManager.AppSettings["CultureName"] == null)
                {
                    return CultureProvider.ENGLISH_US;
                }
                else
                {
                    return ConfigurationManager.AppSettings["CultureName"].ToString();
                }
            }
        }

        /// <summary>
        /// Gets the product CultureName.
        /// </summary>
        public static string ProductCultureName
        {
            get
            {
                if (ConfigurationManager.AppSettings["ProductCultureName"] == null)
                {
                    return ENGLISH_US;
                }
                else
                {
                    return ConfigurationManager.AppSettings["ProductCultureName"].ToString();
                }
            }
        }
    }
}
