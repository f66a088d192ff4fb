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
            // The key must be present, since a missing key gives null and the Equals call then
            // throws.
            if (ConfigurationManager.AppSettings[entry].Equals(value, StringComparison.InvariantCultureIgnoreCase))
            {
                return true;            
            }
            return false;
        }
    }
}
