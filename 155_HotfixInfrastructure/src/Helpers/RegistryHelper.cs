/*
 * Reads the product's installation settings from the registry through properties that re-read the
 * registry on every access and never throw: a failed read gives the default, an empty string or
 * false. Machine-wide paths start from a base that gains Wow6432Node in a 64-bit process and then
 * take WM or Admin subkeys. A per-user base holds the one writable value.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Hotfix.Infrastructure.Helpers
{
    public class RegistryHelper
    {
        /// <summary>
        /// In a 32-bit process the Wow6432Node segment is empty, so the key sits directly under
        /// HKEY_LOCAL_MACHINE\SOFTWARE.
        /// </summary>
        static string HKLM_ENGAGEMENT30 { get { return "HKEY_LOCAL_MACHINE\\SOFTWARE\\" + OptionalWow6432Node + "SelvaRenENGAGEMENT30"; } }
        static string HKCU_ENGAGEMENT30 { get { return "HKEY_CURRENT_USER\\SOFTWARE\\SelvaRenENGAGEMENT30"; } }
        public static string HKLM_WM { get { return HKLM_ENGAGEMENT30 + "\\WM"; } }
        public static string HKLM_ADMIN { get { return HKLM_ENGAGEMENT30 + "\\Admin"; } }

        // only use for 64-bit applications as the WOW64 is set up/uninstalled into Wow6432Node.  If attempting to query using this 
        // arrangement from a 32-bit application the collection will be empty.
        static string OptionalWow6432Node { get { return Environment.Is64BitProcess ? "Wow6432Node\\" : string.Empty; } }

        public static string AdminInstallationVersionString { get { return GetStringSafely(HKLM_ADMIN, "InstallationVersion", string.Empty); } }
        public static string AdminAppPath { get { return GetStringSafely(HKLM_ADMIN, "AppPath", string.Empty); } }

        public static string WmInstallationVersionString { get { return GetStringSafely(HKLM_WM, "InstallationVersion", string.Empty); } }
        public static string WmAppPath { get { return GetStringSafely(HKLM_WM, "AppPath", string.Empty); } }
        public static string KcInstallationVersionString { get { return GetStringSafely(HKLM_WM, "KCInstallationVersion", string.Empty); } }
        public static string TbInstallationVersionString { get { return GetStringSafely(HKLM_WM, "TBVersion", string.Empty); } }
        public static string DotXlaUpdateVersionString
        {
            get { return GetStringSafely(HKCU_ENGAGEMENT30, "DotXlaUpdate", string.Empty); }
            set { SetStringSafely(HKCU_ENGAGEMENT30, "DotXlaUpdate", value); }
        }
        public static bool WmInstalledFlag { get { return GetBoolSafely(HKLM_WM, "WMInstalled", false); } }
        public static bool TsClientInstalledFlag { get { return GetBoolSafely(HKLM_WM, "WMCitrixInstalled", false); } }
        public static bool StandaloneDatabaseFlag { get { return GetBoolSafely(HKLM_WM, "Standalone", false); } }
        public static bool AdminFullInstalledFlag { get { return GetBoolSafely(HKLM_ADMIN, "FULLInstalled", false); } }
        public static bool AdminWorkstationInstalledFlag { get { return GetBoolSafely(HKLM_ADMIN, "WSInstalled", false); } }

        /// <summary>
        /// Returns the parent of the WM AppPath, else of the Admin AppPath, else null: an AppPath
        /// of C:\Root\App gives C:\Root, with GetFullPath resolving the "..".
        /// </summary>
        public static string ApplicationRootPath
        {
            get
            {
                if (!string.IsNullOrEmpty(WmAppPath))
                {
                    return Path.GetFullPath(Path.Combine(WmAppPath, ".."));
                }
                if (!string.IsNullOrEmpty(AdminAppPath))
                {
                    return Path.GetFullPath(Path.Combine(AdminAppPath, ".."));
                }
                return null;
            }
        }

        public static string GetStringSafely(string strKeyName, string strValueName, string strDefaultValue)
        {
            string strTemp = strDefaultValue;
            try
            {
                // Registry.GetValue returns null when the key is missing and the default when only
                // the value is missing; a non-string value makes the cast throw, and the method
                // then returns strDefaultValue.
                string strKeyTemp = (string)Registry.GetValue(strKeyName, strValueName, strDefaultValue);
                // A missing key or an empty value gives string.Empty, not strDefaultValue.
                strTemp = (!string.IsNullOrEmpty(strKeyTemp)) ? strKeyTemp : string.Empty; 
            }
            catch
            {
            }
            return strTemp;
        }

        public static void SetStringSafely(string strKeyName, string strValueName, string strValue)
        {
            try
            {
                // Registry.SetValue creates the key when it is absent; any failure is ignored.
                Registry.SetValue(strKeyName, strValueName, strValue);
            }
            catch
            {
            }
        }

        public static bool GetBoolSafely(string strKeyName, string strValueName, bool bDefaultValue)
        {
            bool bTemp = bDefaultValue;
            try
            {
                // The value is read as an int, and any non-zero number counts as true, so DWORD 1
                // gives true. A missing key returns null, whose unboxing throws, and a non-integer
                // value fails the cast; both cases give bDefaultValue.
                bTemp = ((int)Registry.GetValue(strKeyName, strValueName, bDefaultValue ? 1 : 0) != 0);
            }
            catch
            {
            }
            return bTemp;
        }
    }
}
