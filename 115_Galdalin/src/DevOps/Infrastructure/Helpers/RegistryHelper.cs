/*
 * Reads and writes installation settings in the registry by handing full key paths to
 * Registry.GetValue and SetValue. Every property is computed on each access, so each read goes to
 * the registry. The Safely helpers swallow every exception and fall back to a default, so callers
 * never see registry errors; string reads give an empty string when the key or value is absent,
 * and flag reads give false.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace Galdalin.DevOps.Infrastructure.Helpers
{
    public class RegistryHelper
    {
        private const string InstallationVersion = "InstallationVersion";
        private const string AppPath = "AppPath";
        private const string KCInstallationVersion = "KCInstallationVersion";
        private const string TBVersion = "TBVersion";
        private const string WMVersionInfo = "WMVersionInfo";
        private const string TBVersionInfo = "TBVersionInfo";
        private const string TGUWVersionInfo = "TGUWVersionInfo";
        private const string KCVersionInfo = "KCVersionInfo";
        private const string DotXlaUpdate = "DotXlaUpdate";

        private const string WMInstalled = "WMInstalled";
        private const string WMCitrixInstalled = "WMCitrixInstalled";
        private const string Standalone = "Standalone";
        private const string FULLInstalled = "FULLInstalled";
        private const string WSInstalled = "WSInstalled";

        /// <summary>
        /// In a 64-bit process Wow6432Node is inserted, so the HKLM paths name that subtree
        /// explicitly, e.g. HKLM_WM becomes HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\...\WM; the
        /// HKCU and Excel keys are never redirected this way.
        /// </summary>
        private static string HKLM_ENGAGEMENT30 => "HKEY_LOCAL_MACHINE\\SOFTWARE\\" + OptionalWow6432Node + "SelvaRenENGAGEMENT30";
        private static string HKCU_ENGAGEMENT30 => "HKEY_CURRENT_USER\\SOFTWARE\\SelvaRenENGAGEMENT30";

        public static string HKLM_COMMON => HKLM_ENGAGEMENT30 + "\\Common";
        public static string HKLM_WM => HKLM_ENGAGEMENT30 + "\\WM";
        public static string HKLM_ADMIN => HKLM_ENGAGEMENT30 + "\\Admin";
        public static string HKLM_EXCEL_APPPATH_CURRENT_VERSION => "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\App Paths\\Excel.exe";

        private static string OptionalWow6432Node => Environment.Is64BitProcess ? "Wow6432Node\\" : string.Empty;

        public static string AdminInstallationVersionString
        {
            get => GetStringSafely(HKLM_ADMIN, InstallationVersion, string.Empty);
            set => SetStringSafely(HKLM_ADMIN, InstallationVersion, value);
        }

        public static string AdminAppPath => GetStringSafely(HKLM_ADMIN, AppPath, string.Empty);

        public static string WmInstallationVersionString
        {
            get => GetStringSafely(HKLM_WM, InstallationVersion, string.Empty);
            set => SetStringSafely(HKLM_WM, InstallationVersion, value);
        }

        public static string WmAppPath => GetStringSafely(HKLM_WM, AppPath, string.Empty);

        public static string ExcelAppPath => GetStringSafely(HKLM_EXCEL_APPPATH_CURRENT_VERSION, "Path", string.Empty);

        /// <summary>
        /// Null, not empty, when Excel's path is unknown; otherwise the Library folder under it.
        /// </summary>
        public static string OfficeLibraryPath => !string.IsNullOrEmpty(ExcelAppPath) ? Path.Combine(ExcelAppPath, "Library") : null;

        /// <summary>
        /// KC and TB versions live under the WM key, not under keys of their own.
        /// </summary>
        public static string KcInstallationVersionString
        {
            get => GetStringSafely(HKLM_WM, KCInstallationVersion, string.Empty);
            set => SetStringSafely(HKLM_WM, KCInstallationVersion, value);
        }

        public static string TbInstallationVersionString
        {
            get => GetStringSafely(HKLM_WM, TBVersion, string.Empty);
            set => SetStringSafely(HKLM_WM, TBVersion, value);
        }

        public static string WMVersionInfoJson
        {
            get => GetStringSafely(HKLM_COMMON, WMVersionInfo, string.Empty);
            set => SetStringSafely(HKLM_COMMON, WMVersionInfo, value);
        }

        public static string TBVersionInfoJson
        {
            get => GetStringSafely(HKLM_COMMON, TBVersionInfo, string.Empty);
            set => SetStringSafely(HKLM_COMMON, TBVersionInfo, value);
        }

        public static string TGUWVersionInfoJson
        {
            get => GetStringSafely(HKLM_COMMON, TGUWVersionInfo, string.Empty);
            set => SetStringSafely(HKLM_COMMON, TGUWVersionInfo, value);
        }

        public static string KCVersionInfoJson
        {
            get => GetStringSafely(HKLM_COMMON, KCVersionInfo, string.Empty);
            set => SetStringSafely(HKLM_COMMON, KCVersionInfo, value);
        }

        /// <summary>
        /// The only setting stored per user, under HKEY_CURRENT_USER.
        /// </summary>
        public static string DotXlaUpdateVersionString
        {
            get => GetStringSafely(HKCU_ENGAGEMENT30, DotXlaUpdate, string.Empty);
            set => SetStringSafely(HKCU_ENGAGEMENT30, DotXlaUpdate, value);
        }

        public static bool WmInstalledFlag => GetBoolSafely(HKLM_WM, WMInstalled, false);
        public static bool TsClientInstalledFlag => GetBoolSafely(HKLM_WM, WMCitrixInstalled, false);
        public static bool StandaloneDatabaseFlag => GetBoolSafely(HKLM_WM, Standalone, false);
        public static bool AdminFullInstalledFlag => GetBoolSafely(HKLM_ADMIN, FULLInstalled, false);
        public static bool AdminWorkstationInstalledFlag => GetBoolSafely(HKLM_ADMIN, WSInstalled, false);

        /// <summary>
        /// Prefers the WM AppPath, then the Admin one; GetFullPath resolves the parent, so an
        /// AppPath of C:\App\WM or C:\App\WM\ gives C:\App, and the result is null when neither is
        /// set.
        /// </summary>
        public static string ApplicationRootPath => !string.IsNullOrEmpty(WmAppPath)
            ? Path.GetFullPath(Path.Combine(WmAppPath, ".."))
            : !string.IsNullOrEmpty(AdminAppPath)
                ? Path.GetFullPath(Path.Combine(AdminAppPath, ".."))
                : null;

        public static string GetStringSafely(string strKeyName, string strValueName, string strDefaultValue)
        {
            string str = strDefaultValue;
            try
            {
                // GetValue returns null for a missing key and the given default for a missing
                // value, so the default survives only when the key exists or an exception occurs;
                // a missing key gives an empty string. A non-string value such as a DWORD fails
                // the cast and the default is returned.
                var registryValue = (string)Registry.GetValue(strKeyName, strValueName, strDefaultValue);
                str = string.IsNullOrEmpty(registryValue) ? string.Empty : registryValue;
            }
            catch
            {
            }
            return str;
        }

        public static void SetStringSafely(string strKeyName, string strValueName, string strValue)
        {
            try
            {
                // SetValue creates the key if needed; any failure, such as denied access to HKLM,
                // is swallowed and the caller gets no indication.
                Registry.SetValue(strKeyName, strValueName, strValue);
            }
            catch
            {
            }
        }

        public static bool GetBoolSafely(string strKeyName, string strValueName, bool bDefaultValue)
        {
            bool result = bDefaultValue;
            try
            {
                // The unboxing cast accepts only a DWORD: a missing key yields null and a string
                // value fails the cast, both falling back to the default. Any non-zero value, e.g.
                // 2, reads as true.
                int dwordValue = (int)Registry.GetValue(strKeyName, strValueName, bDefaultValue ? 1 : 0);
                result = dwordValue != 0;
            }
            catch
            {
            }
            return result;
        }
    }
}
