/*
 * Resolves the locations the checker compares and copies. Master copies sit under the engagement
 * WM folder read from the registry, while live copies sit in the user's roaming profile or in the
 * Excel and Adobe install folders. Registry lookups return an empty string when their key is
 * absent, and Path.Combine then yields a relative path rather than failing, so callers always
 * receive some path.
 */
using Microsoft.Win32;
using System;
using System.IO;
using ApplicationChecker.Enums;

namespace ApplicationChecker
{
    public static class Paths
    {
        /// <summary>
        /// Reads the Path value of the App Paths entry for appName plus ".exe"; for example,
        /// "Excel" opens App Paths\Excel.exe. An absent key gives an empty string.
        /// </summary>
        public static string GetApplicationCurrentVersionPath(string appName)
        {
            var subKey = Registry.LocalMachine.OpenSubKey($@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\{appName}.exe");
            if (subKey == null)
            {
                return string.Empty;
            }

            return subKey.GetValue("Path").ToString();
        }

        /// <summary>
        /// Reads the WOW6432Node branch explicitly, and an absent key gives an empty string.
        /// </summary>
        public static string GetGaldalinEngagementAdminPath()
        {
            var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\Admin");
            if (subKey == null)
            {
                return string.Empty;
            }

            return subKey.GetValue("AppPath").ToString();
        }

        /// <summary>
        /// This folder is the root of every golden-copy path in this class. When its key is absent,
        /// those paths all become relative, such as "Utilities\fensatia.dot".
        /// </summary>
        public static string GetGaldalinEngagementWmPath()
        {
            var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM");
            if (subKey == null)
            {
                return string.Empty;
            }

            return subKey.GetValue("AppPath").ToString();
        }

        public static string GetGaldalinEngagementCommonPath()
        {
            // Every "WM" in the path is replaced, not only the folder name. Example: C:\Galdalin\WM\
            // becomes C:\Galdalin\Common\.
            return GetGaldalinEngagementWmPath().Replace("WM", "Common");
        }

        public static string GetAppDataLocalFilePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        public static string GetAppDataRoamingFilePath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        public static string GetFensatiaDotGoldenCopyFilePath()
        {
            return Path.Combine(GetGaldalinEngagementWmPath(), @"Utilities\fensatia.dot");
        }

        public static string GetFensatiaDotFilePath()
        {
            return Path.Combine(GetAppDataRoamingFilePath(), @"Microsoft\Word\Startup\fensatia.dot");
        }

        public static string GetFensatiaXlaGoldenCopyFilePath()
        {
            return Path.Combine(GetGaldalinEngagementWmPath(), @"Utilities\fensatia.xla");
        }

        public static string GetFensatiaXlaFilePath()
        {
            // The Excel install folder comes from App Paths. Without it the result is the relative
            // path "Library\fensatia.xla".
            return Path.Combine(GetApplicationCurrentVersionPath(OfficeApplication.Excel.ToString()), @"Library\fensatia.xla");
        }

        /// <summary>
        /// Returns a folder, not a file: the Excel folder under roaming application data.
        /// </summary>
        public static string GetExcelXlbFilePath()
        {
            return Path.Combine(GetAppDataRoamingFilePath(), @"Microsoft\Excel");
        }

        public static string GetKnowledgeCoachDotGoldenCopyFilePath()
        {
            return Path.Combine(GetGaldalinEngagementWmPath(), @"Utilities\Galdalin.KnowledgeCoach.dot");
        }

        public static string GetKnowledgeCoachDotFilePath()
        {
            return Path.Combine(GetAppDataRoamingFilePath(), @"Microsoft\Templates\Galdalin.KnowledgeCoach.dot");
        }

        public static string GetTorreZaDotGoldenCopyFilePath()
        {
            return Path.Combine(GetGaldalinEngagementWmPath(), @"Utilities\Galdalin.TorreZa.dot");
        }

        public static string GetTorreZaDotFilePath()
        {
            return Path.Combine(GetAppDataRoamingFilePath(), @"Microsoft\Templates\Galdalin.TorreZa.dot");
        }

        public static string GetAdobeAcrobatPluginGoldenCopyFilePath()
        {
            return Path.Combine(GetGaldalinEngagementWmPath(), @"Utilities\GaldalinEngagementx.api");
        }

        /// <summary>
        /// Looks up the Acrobat install folder directly and places the plugin in its plug_ins
        /// folder. Unlike the golden-copy paths, this returns an empty string rather than a
        /// relative path when Acrobat is not registered.
        /// </summary>
        public static string GetAdobeAcrobatPluginFilePath()
        {
            var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Acrobat.exe");
            if (subKey == null)
            {
                return string.Empty;
            }

            return Path.Combine(subKey.GetValue("Path").ToString(), @"plug_ins\GaldalinEngagementx.api");
        }

        public static string GetAdobeReaderPluginGoldenCopyFilePath()
        {
            return Path.Combine(GetGaldalinEngagementWmPath(), @"Utilities\GaldalinEngagx.api");
        }

        /// <summary>
        /// Uses the same lookup as for Acrobat, but against the AcroRd32 entry and with the Reader
        /// plugin's own file name.
        /// </summary>
        public static string GetAdobeReaderPluginFilePath()
        {
            var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe");
            if (subKey == null)
            {
                return string.Empty;
            }

            return Path.Combine(subKey.GetValue("Path").ToString(), @"plug_ins\GaldalinEngagx.api");
        }

        /// <summary>
        /// Scans every subkey, and a later match overwrites an earlier one, so the result comes
        /// from the last subkey in enumeration order that has InstallerPath. The result is empty
        /// when the key or the value is absent, and a value that is not a string yields null
        /// through the as cast.
        /// </summary>
        public static string GetVstoInstallerPath()
        {
            var subKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\VSTO Runtime Setup");
            var vstoInstallerPath = string.Empty;

            if (subKey != null)
            {
                foreach (var subKeyName in subKey.GetSubKeyNames())
                {
                    var currentSubKey = subKey.OpenSubKey(subKeyName);
                    if (currentSubKey != null && currentSubKey.GetValue("InstallerPath") != null)
                    {
                        vstoInstallerPath = currentSubKey.GetValue("InstallerPath") as string;
                    }
                }
            }

            return vstoInstallerPath;
        }
    }
}
