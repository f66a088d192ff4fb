namespace Galdalin.CommonLibrary.Office
{
    using Enums;
    using Diagnostics;
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using Microsoft.Win32;
    /// <summary>
    /// Reads Office and Word or Excel versions and install paths from the registry and checks for
    /// running Excel or Word processes.
    /// </summary>
    public class OfficeStatus
    {
        /// <summary>
        /// Reads the ProgID under CurVer, e.g. "Word.Application.16", and maps the part after the
        /// last dot to a release name; returns "Not found" when the key is absent.
        /// </summary>
        public static string GetOfficeApplicationCurrentVersionFormatted(OfficeApplication appName)
        {
            string result;
            using (RegistryKey officeKey = Registry.ClassesRoot.OpenSubKey(appName.ToString() + ".Application\\CurVer"))
            {
                if (officeKey == null)
                {
                    result = "Not found";
                }
                else
                {
                    // The default value is read twice; a CurVer value with no dot gives index -1,
                    // so Substring(0) passes the whole string on.
                    var versionNumberIndex = officeKey.GetValue(null).ToString().LastIndexOf(".", StringComparison.CurrentCultureIgnoreCase);
                    result = TranslateOfficeVersion(officeKey.GetValue(null).ToString().Substring(versionNumberIndex + 1));
                }
            }
            return result;
        }
        /// <summary>
        /// Numbers not listed, such as 13 or 9, fall through to "Unknown: {version}".
        /// </summary>
        private static string TranslateOfficeVersion(string version)
        {
            switch (version)
            {
                case "10":
                    return "XP";
                case "11":
                    return "2003";
                case "12":
                    return "2007";
                case "14":
                    return "2010";
                case "15":
                    return "2013";
                case "16":
                    // Version 16 is shared by 2016, 2019 and Office 365, so the Click-to-Run
                    // product id decides the name; the 64-bit view is opened so a 32-bit process
                    // still sees the native key.
                    using (var hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                    using (var key = hklm.OpenSubKey(@"SOFTWARE\Microsoft\Office\ClickToRun\Configuration\", false))
                    {
                        if (key == null) return $"Unknown: {version}";
                        // A missing value gives an empty string, reported as "Unknown: ".
                        string productIds = key.GetValue("ProductReleaseIds", string.Empty) as string;
                        // Only a single exact product id matches; a comma-separated list of
                        // several ids goes to the default branch.
                        switch (productIds)
                        {
                            case "O365ProPlusRetail":
                                return "Office 365 Pro Plus";
                            case "O365BusinessRetail":
                                return "Office 365 Business";
                            case "O365SmallBusPremRetail":
                                return "Office 365 Small Business";
                            case "ProPlusRetail":
                                return "Office 2016 Pro Plus";
                            case "ProPlus2019Retail":
                                return "Office 2019 Pro Plus";
                            default:
                                return $"Unknown: {productIds}";
                        }
                    }
            }
            return $"Unknown: {version}";
        }
 
        /// <summary>
        /// Checks if a process with the name "EXCEL" is running for the current user.
        /// </summary>
        /// <returns>true if the process is running, else false</returns>
        public static bool IsExcelRunningForCurrentUser()
        {
            return new Process().IsProcessRunning("EXCEL");
        }
        /// <summary>
        /// Checks if any process with the name "EXCEL" is running.
        /// </summary>
        /// <returns>true if the process is running, else false</returns>
        public static bool IsAnyExcelRunning()
        {
            return Process.GetProcessesByName("EXCEL").Any();
        }


        /// <summary>
        /// Checks if a process with the name "WINWORD" is running for the current user.
        /// </summary>
        /// <returns>true if the process is running, else false</returns>
        public static bool IsWinWordRunningForCurrentUser()
        {
            return new Process().IsProcessRunning("WINWORD");
        }
        /// <summary>
        /// Checks if any process with the name "WINWORD" is running.
        /// </summary>
        /// <returns>true if the process is running, else false</returns>
        public static bool IsAnyWinWordRunning()
        {
            return Process.GetProcessesByName("WINWORD").Any();
        }

        /// <summary>
        /// Returns the highest versioned subkey under the user's Office key, e.g. "14.0" and "16.0"
        /// give 16.0; returns 0 when the key is missing.
        /// </summary>
        public static decimal GetOfficeVersion()
        {
            decimal officeVersion = 0;
            var registryKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\");
            if (registryKey != null)
            {
                // Any subkey containing ".0" is parsed, so a name that is not a number throws, and
                // 0 is returned when no subkey matches.
                officeVersion = registryKey.GetSubKeyNames().Where(k => k.Contains(".0")).Select(k => decimal.Parse(k, CultureInfo.InvariantCulture)).DefaultIfEmpty(0m).Max();
            }
            return officeVersion;
        }

        public static string GetExcelPath()
        {
            return GetApplicationCurrentVersionPath(OfficeApplication.Excel);
        }

        public static string GetApplicationCurrentVersionPath(OfficeApplication appName)
        {
            // The 64-bit process falls back to Wow6432Node, i.e. to the 32-bit application's
            // registration.
            var wow64 = Environment.Is64BitProcess ? "Wow6432Node\\\\" : string.Empty;
            // Empty value name reads the key's default value; an empty string is returned when
            // nothing is found.
            string path = RegistryHelper.GetStringSafelyTheRightWay($@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\{appName}.exe", string.Empty, string.Empty);
            if (string.IsNullOrEmpty(path) && wow64.Length > 0)
            {
                path = RegistryHelper.GetStringSafelyTheRightWay($@"HKEY_LOCAL_MACHINE\SOFTWARE\{wow64}Microsoft\Windows\CurrentVersion\App Paths\{appName}.exe", string.Empty, string.Empty);
            }
            return path;
        }
    }
}
