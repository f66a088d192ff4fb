/*
 * Reads the Windows registry to report what software is installed on this machine. It covers
 * Office applications and their bitness, a SQL Server instance, the Windows product name, Acrobat
 * and Reader, and several components kept under one product branch of HKLM and HKCU. Every method
 * is static, opens its own keys for each call and keeps no state, so they can be called in any
 * order. Results are display strings, and a missing key or value becomes a marker string such as
 * "Not installed", "Not found" or an empty string rather than an exception. Office major version
 * numbers go through TranslateOfficeVersion to become release names.
 */
using Microsoft.Win32;

using System;
using System.Collections.Generic;
using System.Linq;

using ApplicationChecker.Enums;
using ApplicationChecker.LookupTables;
using ApplicationChecker.ViewModels;

using Newtonsoft.Json;

namespace ApplicationChecker
{
    public static class Versions
    {
        /// <summary>
        /// Scans every top-level HKEY_CLASSES_ROOT key name for each requested name and yields one
        /// entry per matching versioned ProgID. For example, "Excel" builds the pattern
        /// "Excel.Application." and the key "Excel.Application.16" gives ApplicationName "Excel"
        /// and Version "16". Duplicate names in appNames produce duplicate entries, and an empty
        /// array gives an empty list.
        /// </summary>
        public static List<VersionsViewModel> GetInstalledApplicationVersions(string[] appNames)
        {
            List<VersionsViewModel> results = new List<VersionsViewModel>();

            foreach (var appName in appNames)
            {
                // The trailing period means the unversioned ProgID "Excel.Application" does not
                // match; only numbered keys do.
                string classRegistryKey = $"{appName}.Application.";

                // The same root listing is read again for every name in appNames.
                string[] registryRootKeys = Registry.ClassesRoot.GetSubKeyNames();
                // Both sides are lowered, so the match ignores case and finds the pattern anywhere
                // in the key name, not only at its start.
                List<string> appKeys = registryRootKeys.ToList()
                    .FindAll(k => k.ToLower().Contains(classRegistryKey.ToLower()));

                foreach (var key in appKeys)
                {
                    VersionsViewModel result = new VersionsViewModel();

                    // A matching key always contains the pattern and therefore at least one
                    // period, so both indexes are non-negative.
                    var firstPeriodIndex = key.IndexOf(".", StringComparison.Ordinal);
                    var lastPeriodIndex = key.LastIndexOf(".", StringComparison.Ordinal);

                    // The name is the text before the first period, and the version is everything
                    // after the last one.
                    result.ApplicationName = key.Substring(0, firstPeriodIndex);
                    result.Version = key.Substring(lastPeriodIndex + 1);
                    results.Add(result);
                }
            }

            return results;
        }

        /// <summary>
        /// Lists Office installs that register both an Excel and a Word subkey under a version key,
        /// labelled by registry location. The 64-bit block reads the native Office key and the
        /// 32-bit block reads the WOW6432Node copy. An entry such as "16.0" gives "2016 64-bit" or
        /// "2016 32-bit", and an install seen under both paths is listed twice.
        /// </summary>
        public static List<string> CheckForMultipleOfficeVersions()
        {
            List<string> versions = new List<string>();
            // On a 64-bit OS this opens the 64-bit view, so the first path is read without WOW64
            // redirection.
            RegistryView registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

            #region HKLM_64

            using (RegistryKey hklm_base = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                RegistryKey officeBase = hklm_base.OpenSubKey("SOFTWARE\\Microsoft\\Office");

                if (officeBase != null)
                {
                    foreach (var officeVersion in officeBase.GetSubKeyNames())
                    {
                        RegistryKey officeVersionRegistry = officeBase.OpenSubKey(officeVersion);
                        // A version key is counted only when both applications appear among its
                        // subkeys; the match is case-sensitive and also accepts names that merely
                        // contain "Excel" or "Word".
                        bool hasExcel = officeVersionRegistry != null && officeVersionRegistry.GetSubKeyNames().Any(k => k.Contains("Excel"));
                        bool hasWord = officeVersionRegistry != null && officeVersionRegistry.GetSubKeyNames().Any(k => k.Contains("Word"));
                        if (hasExcel && hasWord)
                        {
                            // The major version is the text before the first period, so "16.0"
                            // becomes "16" before translation.
                            int firstPeriodIndex = officeVersion.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
                            string version = officeVersion.Substring(0, firstPeriodIndex);
                            versions.Add($"{TranslateOfficeVersion(version)} 64-bit");
                        }
                    }
                }
            }

            #endregion

            #region HKLM_32

            using (RegistryKey hklm_base = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
            {
                // This path names the 32-bit mirror directly, which is why the same view can be
                // reused here.
                RegistryKey officeBase = hklm_base.OpenSubKey("SOFTWARE\\WOW6432Node\\Microsoft\\Office");

                if (officeBase != null)
                {
                    foreach (var officeVersion in officeBase.GetSubKeyNames())
                    {
                        RegistryKey officeVersionRegistry = officeBase.OpenSubKey(officeVersion);
                        bool hasExcel = officeVersionRegistry != null && officeVersionRegistry.GetSubKeyNames().Any(k => k.Contains("Excel"));
                        bool hasWord = officeVersionRegistry != null && officeVersionRegistry.GetSubKeyNames().Any(k => k.Contains("Word"));
                        if (hasExcel && hasWord)
                        {
                            int firstPeriodIndex = officeVersion.IndexOf(".", StringComparison.CurrentCultureIgnoreCase);
                            string version = officeVersion.Substring(0, firstPeriodIndex);
                            versions.Add($"{TranslateOfficeVersion(version)} 32-bit");
                        }
                    }
                }
            }

            #endregion

            return versions;
        }

        /// <summary>
        /// Reads the default value of "&lt;app&gt;.Application\CurVer" in HKEY_CLASSES_ROOT and
        /// turns its numeric suffix into a release name. For example, the value
        /// "Word.Application.16" yields "16" and then "2016". It returns "Not found" when the
        /// CurVer key is absent.
        /// </summary>
        public static string GetOfficeApplicationCurrentVersionFormatted(OfficeApplication appName)
        {
            // The enum value is formatted by its name, so OfficeApplication.Excel opens
            // "Excel.Application\CurVer".
            using (RegistryKey registry_classroot = Registry.ClassesRoot.OpenSubKey(appName + ".Application\\CurVer"))
            {
                if (registry_classroot == null)
                {
                    return "Not found";
                }

                var officeVersion = registry_classroot.GetValue(null).ToString();
                var lastPeriodIndex = officeVersion.LastIndexOf(".", StringComparison.CurrentCultureIgnoreCase);

                // The default value is read a second time here; the cut uses the index found
                // above, keeping only the text after the last period.
                return TranslateOfficeVersion(registry_classroot.GetValue(null).ToString().Substring(lastPeriodIndex + 1));
            }
        }

        /// <summary>
        /// Maps an Office major version string to its release name. Only the listed numbers are
        /// known, so any other input, such as "17", returns "Unknown: 17" rather than failing.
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
                    return "2016";
                default:
                    return $"Unknown: {version}";
            }
        }

        /// <summary>
        /// Does the same CurVer lookup as the formatted variant but returns the bare suffix, for
        /// example "16" for "Excel.Application.16", or "Not found" when the key is absent.
        /// </summary>
        public static string GetOfficeApplicationCurrentVersionRaw(OfficeApplication appName)
        {
            using (RegistryKey registry_classroot = Registry.ClassesRoot.OpenSubKey(appName + ".Application\\CurVer"))
            {
                if (registry_classroot == null)
                {
                    return "Not found";
                }

                var officeVersion = registry_classroot.GetValue(null).ToString();
                var lastPeriodIndex = officeVersion.LastIndexOf(".", StringComparison.CurrentCultureIgnoreCase);

                return registry_classroot.GetValue(null).ToString().Substring(lastPeriodIndex + 1);
            }
        }

        /// <summary>
        /// Reads InstallationVersion from the Admin key under the 32-bit software branch. It
        /// returns "Not installed" when either the key or the value is missing.
        /// </summary>
        public static string GetAdminVersion()
        {
            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\Admin"))
            {
                return adminVersionKey != null && adminVersionKey.GetValue("InstallationVersion") != null ? adminVersionKey.GetValue("InstallationVersion").ToString() : "Not installed";
            }
        }

        /// <summary>
        /// Prefers the WMVersionInfo JSON in the Common key and joins its major, minor and release
        /// fields with periods, so {"major":3,"minor":1,"release":5} gives "3.1.5". It falls back
        /// to InstallationVersion in the WM key only when the Common key itself is absent.
        /// </summary>
        public static string GetWmVersion()
        {
            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\Common"))
            {
                if (adminVersionKey != null)
                {
                    // When the Common key exists but lacks this value, the method stops here and
                    // never consults the WM key.
                    if (adminVersionKey.GetValue("WMVersionInfo") == null)
                    {
                        return "Not installed";
                    }

                    dynamic versionObject = JsonConvert.DeserializeObject(adminVersionKey.GetValue("WMVersionInfo").ToString());
                    return $"{versionObject["major"]}.{versionObject["minor"]}.{versionObject["release"]}";
                }
            }

            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM"))
            {
                return adminVersionKey != null && adminVersionKey.GetValue("InstallationVersion") != null ? adminVersionKey.GetValue("InstallationVersion").ToString() : "Not installed";
            }
        }

        /// <summary>
        /// Follows the same pattern as GetWmVersion, using TBVersionInfo from the Common key. If
        /// the Common key is absent, it falls back to the TBVersion value in the WM key.
        /// </summary>
        public static string GetTbVersion()
        {
            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\Common"))
            {
                if (adminVersionKey != null)
                {
                    if (adminVersionKey.GetValue("TBVersionInfo") == null)
                    {
                        return "Not installed";
                    }

                    dynamic versionObject = JsonConvert.DeserializeObject(adminVersionKey.GetValue("TBVersionInfo").ToString());
                    return $"{versionObject["major"]}.{versionObject["minor"]}.{versionObject["release"]}";
                }
            }

            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM"))
            {
                return adminVersionKey != null && adminVersionKey.GetValue("TBVersion") != null ? adminVersionKey.GetValue("TBVersion").ToString() : "Not installed";
            }
        }

        /// <summary>
        /// Unlike the WM and TB lookups, this one falls back to KCInstallationVersion in the WM key
        /// whenever the Common key or its KCVersionInfo value is missing.
        /// </summary>
        public static string GetKcVersion()
        {
            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\Common"))
            {
                if (adminVersionKey != null && adminVersionKey.GetValue("KCVersionInfo") != null)
                {
                    dynamic versionObject = JsonConvert.DeserializeObject(adminVersionKey.GetValue("KCVersionInfo").ToString());

                    // DeserializeObject returns null for JSON text such as "null", which yields
                    // "Not Installed" with a capital I, unlike the other markers.
                    return versionObject == null ? "Not Installed" : $"{versionObject["major"]}.{versionObject["minor"]}.{versionObject["release"]}";
                }
            }

            using (RegistryKey adminVersionKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM"))
            {
                return adminVersionKey != null && adminVersionKey.GetValue("KCInstallationVersion") != null ? adminVersionKey.GetValue("KCInstallationVersion").ToString() : "Not installed";
            }
        }

        /// <summary>
        /// Describes the SQL Server instance recorded under the PROFXENGAGEMENT name when
        /// LocalDBServer is blank or equal to this machine's name. Otherwise it only reports the
        /// configured server name.
        /// </summary>
        public static string GetSqlVersion()
        {
            using (RegistryKey wmKey_64 = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM"))
            {
                var catalog = wmKey_64 != null && wmKey_64.GetValue("LocalDBServer") != null ? wmKey_64.GetValue("LocalDBServer").ToString() : string.Empty;

                // The comparison is ordinal and case-sensitive, so a name that differs from
                // Environment.MachineName only in case takes the remote branch.
                if (string.Equals(Environment.MachineName, catalog) || string.IsNullOrWhiteSpace(catalog))
                {
                    RegistryView registryView = Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32;

                    using (RegistryKey hklm_base = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, registryView))
                    {
                        #region 64-bit

                        RegistryKey sqlInstanceRegistry_64 = hklm_base.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL");

                        // The Instance Names\SQL value maps the instance name to an instance id,
                        // whose Setup key holds Version and EditionType.
                        var sql_64Instance_64 = sqlInstanceRegistry_64 != null && sqlInstanceRegistry_64.GetValue("PROFXENGAGEMENT") != null
                            ? sqlInstanceRegistry_64.GetValue("PROFXENGAGEMENT").ToString()
                            : string.Empty;
                        RegistryKey sqlInstance_64 = hklm_base.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + sql_64Instance_64 + @"\Setup");

                        var architecture = string.Empty;

                        #endregion

                        // No 64-bit registration was found, so the lookup repeats under
                        // WOW6432Node. The 32-bit Setup key replaces sqlInstance_64 so the shared
                        // reads below use whichever one was found.
                        if (string.IsNullOrEmpty(sql_64Instance_64))
                        {
                            #region 32-bit

                            RegistryKey sqlInstanceRegistry_32 =
                                hklm_base.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Microsoft SQL Server\Instance Names\SQL");

                            var sql_32Instance = sqlInstanceRegistry_32 != null && sqlInstanceRegistry_32.GetValue("PROFXENGAGEMENT") != null
                                ? sqlInstanceRegistry_32.GetValue("PROFXENGAGEMENT").ToString()
                                : string.Empty;

                            sqlInstance_64 =
                                hklm_base.OpenSubKey(@"SOFTWARE\WOW6432Node\Microsoft\Microsoft SQL Server\" + sql_32Instance + @"\Setup");

                            // The architecture label stays empty when neither view registers the
                            // instance.
                            architecture = string.IsNullOrEmpty(sql_32Instance) ? string.Empty : "32-bit";

                            #endregion
                        }
                        else
                        {
                            architecture = "64-bit";
                        }

                        var sqlVersion = sqlInstance_64 != null ? sqlInstance_64.GetValue("Version").ToString() : string.Empty;
                        var edition = sqlInstance_64 != null ? sqlInstance_64.GetValue("EditionType").ToString() : string.Empty;

                        // The parts are joined with single spaces, for example a SqlName result,
                        // then the edition, then "64-bit". Empty parts still leave their
                        // separating spaces.
                        return string.Format(SqlVersionTable.SqlName(sqlVersion) + " " + edition + " " + architecture);
                    }
                }

                return "Local DB not in use. Connected to: " + catalog;
            }
        }

        /// <summary>
        /// Returns ProductName from the CurrentVersion key under Wow6432Node, or an empty string
        /// when that key is absent.
        /// </summary>
        public static string GetWindowsVersion()
        {
            using (RegistryKey currentVersion = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Windows NT\CurrentVersion"))
            {
                return currentVersion != null ? currentVersion.GetValue("ProductName").ToString() : string.Empty;
            }
        }

        public static string GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// Collects every subkey name of the Acrobat key that parses as an invariant-culture
        /// decimal and returns the largest. For example, subkeys "10.0" and "11.0" give "11.0",
        /// because decimal keeps its scale when formatted.
        /// </summary>
        public static string GetAdobeAcrobatVersion()
        {
            using (RegistryKey adobeAcrobatKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Adobe\Adobe Acrobat"))
            {
                if (adobeAcrobatKey != null)
                {
                    var subKeys = adobeAcrobatKey.GetSubKeyNames();

                    List<decimal> installedVersion = new List<decimal>();

                    foreach (var subKey in subKeys)
                    {
                        if (decimal.TryParse(subKey, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal parsedVersion))
                        {
                            installedVersion.Add(parsedVersion);
                        }
                        else
                        {
                            // A non-numeric subkey that has an Installer key ends the scan and
                            // returns that subkey's name. Numbers gathered so far, and the one
                            // added just below, do not appear in the result.
                            var adobeApp = adobeAcrobatKey.OpenSubKey(subKey);
                            if (adobeApp != null)
                            {
                                var installKey = adobeApp.OpenSubKey("Installer");
                                if (installKey != null)
                                {
                                    // Only the first five characters are parsed, so a value like
                                    // "15.007.20033" becomes 15.00.
                                    if (installKey.GetValue("FirstInstallVersion") != null && decimal.TryParse(
                                        installKey.GetValue("FirstInstallVersion").ToString().Substring(0, 5), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out
                                        parsedVersion))
                                    {
                                        installedVersion.Add(parsedVersion);
                                    }

                                    return subKey;
                                }
                            }
                        }
                    }
                    if (installedVersion.Count == 0)
                    {
                        return "Not installed";
                    }

                    return installedVersion.ToArray().Max().ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                return "Not installed";
            }
        }

        /// <summary>
        /// Follows the same scan as GetAdobeAcrobatVersion over the Reader key. It returns the
        /// largest numeric subkey name, or "Not installed" when none parse.
        /// </summary>
        public static string GetAdobeReaderVersion()
        {
            using (RegistryKey adobeAcrobatKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\Adobe\Acrobat Reader"))
            {
                if (adobeAcrobatKey != null)
                {
                    var subKeys = adobeAcrobatKey.GetSubKeyNames();

                    List<decimal> installedVersions = new List<decimal>();

                    foreach (var subKey in subKeys)
                    {
                        if (decimal.TryParse(subKey, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out decimal parsedVersion))
                        {
                            installedVersions.Add(parsedVersion);
                        }
                        else
                        {
                            var adobeApp = adobeAcrobatKey.OpenSubKey(subKey);
                            if (adobeApp != null)
                            {
                                var installKey = adobeApp.OpenSubKey("Installer");
                                if (installKey != null)
                                {
                                    if (installKey.GetValue("FirstInstallVersion") != null && decimal.TryParse(
                                        installKey.GetValue("FirstInstallVersion").ToString().Substring(0, 5), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out
                                        parsedVersion))
                                    {
                                        installedVersions.Add(parsedVersion);
                                    }

                                    // Returns the non-numeric subkey name followed by a space and
                                    // the collected version when exactly one was gathered, such as
                                    // "Name 15.00". In any other case, the name is followed by a
                                    // trailing space only.
                                    return $"{subKey} {((installedVersions.Count == 1) ? installedVersions.First().ToString(System.Globalization.CultureInfo.InvariantCulture) : "")}";
                                }
                            }
                        }
                    }
                    if (installedVersions.Count == 0)
                    {
                        return "Not installed";
                    }

                    return installedVersions.ToArray().Max().ToString(System.Globalization.CultureInfo.InvariantCulture);
                }

                return "Not installed";
            }
        }

        /// <summary>
        /// Reads from HKEY_CURRENT_USER, so the answer belongs to the user running the check. It
        /// returns an empty string, not "Not installed", when the key or the DotXlaUpdate value is
        /// missing.
        /// </summary>
        public static string GetRibbonsVersion()
        {
            using (RegistryKey wmKey = Registry.CurrentUser.OpenSubKey(@"Software\SelvaRenENGAGEMENT30\WM"))
            {
                return wmKey != null && wmKey.GetValue("DotXlaUpdate") != null ? wmKey.GetValue("DotXlaUpdate").ToString() : string.Empty;
            }
        }
    }
}
