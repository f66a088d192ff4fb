/*
 * Reads and writes product settings in the Windows registry through Registry.GetValue and SetValue
 * using full key paths. Machine-wide settings live under an HKLM key whose path gains a
 * Wow6432Node segment in 64-bit processes, and per-user settings live under an HKCU key. Each
 * named property reads one value through the Safely helpers, which swallow every exception and
 * fall back to a default. Nothing is cached, so every getter queries the registry on each access.
 */
namespace Hotfix.Infrastructure.Helpers
{
    using System;
    using System.IO;

    using Microsoft.Win32;

    public class RegistryHelper
    {
        private static string HKLM_ENGAGEMENT30
        {
            get
            {
                // The {0} slot takes OptionalWow6432Node, so a 64-bit process reads
                // ...\SOFTWARE\Wow6432Node\... while a 32-bit process reads ...\SOFTWARE\...
                // directly.
                return string.Format(@"HKEY_LOCAL_MACHINE\SOFTWARE\{0}SelvaRenENGAGEMENT30", OptionalWow6432Node);
            }
        }

        private static string HKCU_ENGAGEMENT30
        {
            get
            {
                // The per-user path has no Wow6432Node segment, whatever the process bitness.
                return @"HKEY_CURRENT_USER\SOFTWARE\SelvaRenENGAGEMENT30";
            }
        }

        public static string HKLM_WM
        {
            get
            {
                return HKLM_ENGAGEMENT30 + @"\WM";
            }
        }

        public static string HKLM_ADMIN
        {
            get
            {
                return HKLM_ENGAGEMENT30 + @"\Admin";
            }
        }

        private static string OptionalWow6432Node
        {
            get
            {
                // Is64BitProcess checks the running process, not the operating system, so a 32-bit
                // process on 64-bit Windows gets an empty segment.
                if (!Environment.Is64BitProcess)
                {
                    return string.Empty;
                }
                return @"Wow6432Node\";
            }
        }

        public static string AdminInstallationVersionString
        {
            get
            {
                return GetStringSafely(HKLM_ADMIN, "InstallationVersion", string.Empty);
            }
        }

        public static string AdminAppPath
        {
            get
            {
                return GetStringSafely(HKLM_ADMIN, "AppPath", string.Empty);
            }
        }

        public static string WmInstallationVersionString
        {
            get
            {
                return GetStringSafely(HKLM_WM, "InstallationVersion", string.Empty);
            }
        }

        public static string WmAppPath
        {
            get
            {
                return GetStringSafely(HKLM_WM, "AppPath", string.Empty);
            }
        }

        public static string KcInstallationVersionString
        {
            get
            {
                return GetStringSafely(HKLM_WM, "KCInstallationVersion", string.Empty);
            }
        }

        public static string TbInstallationVersionString
        {
            get
            {
                return GetStringSafely(HKLM_WM, "TBVersion", string.Empty);
            }
        }

        public static string DotXlaUpdateVersionString
        {
            get
            {
                return GetStringSafely(HKCU_ENGAGEMENT30, "DotXlaUpdate", string.Empty);
            }
            set
            {
                SetStringSafely(HKCU_ENGAGEMENT30, "DotXlaUpdate", value);
            }
        }

        public static bool WmInstalledFlag
        {
            get
            {
                return GetBoolSafely(HKLM_WM, "WMInstalled", false);
            }
        }

        public static bool TsClientInstalledFlag
        {
            get
            {
                return GetBoolSafely(HKLM_WM, "WMCitrixInstalled", false);
            }
        }

        public static bool StandaloneDatabaseFlag
        {
            get
            {
                return GetBoolSafely(HKLM_WM, "Standalone", false);
            }
        }

        public static bool AdminFullInstalledFlag
        {
            get
            {
                return GetBoolSafely(HKLM_ADMIN, "FULLInstalled", false);
            }
        }

        public static bool AdminWorkstationInstalledFlag
        {
            get
            {
                return GetBoolSafely(HKLM_ADMIN, "WSInstalled", false);
            }
        }

        /// <summary>
        /// Returns the parent of the WM application path, else the parent of the Admin path, else
        /// null; e.g. AppPath C:\Prog\WM gives C:\Prog. Each check re-reads the registry.
        /// </summary>
        public static string ApplicationRootPath
        {
            get
            {
                if (!String.IsNullOrEmpty(WmAppPath))
                {
                    return Path.GetFullPath(Path.Combine(WmAppPath, ".."));
                }
                if (!String.IsNullOrEmpty(AdminAppPath))
                {
                    return Path.GetFullPath(Path.Combine(AdminAppPath, ".."));
                }
                return null;
            }
        }

        /// <summary>
        /// If the value name is missing, GetValue hands back strDefaultValue, which is kept when
        /// non-empty. A missing key makes GetValue return null, and a null or empty stored value
        /// also ends as an empty string. A non-string value fails the cast, and the catch returns
        /// strDefaultValue.
        /// </summary>
        public static string GetStringSafely(string strKeyName, string strValueName, string strDefaultValue)
        {
            string strValue = strDefaultValue;
            try
            {
                var value = (String)Registry.GetValue(strKeyName, strValueName, strDefaultValue);
                strValue = !String.IsNullOrEmpty(value) ? value : string.Empty;
            }
            catch
            {
                // do nothing
            }

            return strValue;
        }

        /// <summary>
        /// Registry.SetValue creates the key if it is absent and stores a string value; any failure
        /// is swallowed, so callers cannot tell whether the write happened.
        /// </summary>
        public static void SetStringSafely(string strKeyName, string strValueName, string strValue)
        {
            try
            {
                Registry.SetValue(strKeyName, strValueName, strValue);
            }
            catch
            {
                // do nothing
            }
        }

        public static bool GetBoolSafely(string strKeyName, string strValueName, bool bDefaultValue)
        {
            var bValue = bDefaultValue;
            try
            {
                // A DWORD unboxes to int and any nonzero value counts as true. A missing value
                // yields the default as 1 or 0. A missing key returns null and a non-integer value
                // fails the cast; both land in the catch and return bDefaultValue.
                bValue = ((int)Registry.GetValue(strKeyName, strValueName, (bDefaultValue ? 1 : 0)) != 0 ? true : false);
            }
            catch
            {
                //do nothing
            }

            return bValue;
        }
    }
}
