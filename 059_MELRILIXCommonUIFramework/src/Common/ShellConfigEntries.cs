using System;
using System.Configuration;
namespace MELRILIX.CommonUIFramework.Common
{
    public class ShellConfigEntries
    {
        /// <summary>
        /// Returns true when the appSettings value for the key equals the expected value, ignoring
        /// case, so "TRUE" matches "true".
        /// </summary>
        public static bool CheckConfigEntry(string entry, string value)
        {
            // A missing key gives null, so the result is false for any expected text.
            if (string.Equals(ConfigurationManager.AppSettings[entry], value, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;            
            }
            return false;
        }
    }
}
