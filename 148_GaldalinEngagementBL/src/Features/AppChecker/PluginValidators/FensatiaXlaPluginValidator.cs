/*
 * Keeps Excel's fensatia.xla add-in in place through three checks. The file in Excel's Library
 * folder must match the application's Utilities copy. An OPEN value under the current user's Excel
 * Options key must name that file. The QFE_Montreal value must also be set. ValidateAndRepair
 * checks these in that order, logs and repairs each one that fails, and returns false if any
 * failed, even when the repair worked. A file mismatch is repaired only after Excel closes for the
 * current user. If Excel stays open, the method returns false at once and skips both registry
 * checks.
 */
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.BL.Features.ElevationService;
using Galdalin.Engagement.Common;
using System;
using System.IO;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.AppChecker.PluginValidators
{
    public class FensatiaXlaPluginValidator : IValidator
    {
        public bool ValidateAndRepair()
        {
            bool pluginsOk = true;
            string source = Path.Combine(WmRegistryLocalMachine.ApplicationPath, @"Utilities\fensatia.xla");
            string destination = Path.Combine(Path.GetDirectoryName(OfficeStatus.GetExcelPath()), @"Library\fensatia.xla");

            if (!FileValidation.IsValid(source, destination))
            {
                pluginsOk = false;
                ErrorLogging.AppendLog("fensaTia XLA plugin missing/corrupt.", Issue.Detected);

                // wait for Office to close and then try to repair
                if (!AppChecker.WaitForOfficeToBeClosed(() => OfficeStatus.IsExcelRunningForCurrentUser()))
                {
                    ErrorLogging.AppendLog("Failed to restore fensaTia.xla, Excel is still running", Issue.Detected);
                    return false;
                }

                Repair(source, destination);
            }

            // The path looked for is the Library destination, so an OPEN value that points at some
            // other fensatia.xla location does not count as set.
            if (!IsOpenKeySet(destination))
            {
                pluginsOk = false;
                ErrorLogging.AppendLog("Open registry key missing.", Issue.Detected);
                RepairOpenKey(destination);
            }

            // If we're on a French system with French Excel, review needs this key set to properly display totals exporting
            if (!IsQFE_MONTREAL_KeySet())
            {
                pluginsOk = false;
                ErrorLogging.AppendLog("QFE_MONTREAL registry key missing.", Issue.Detected);
                Repair_QFE_MONTREAL_KeySet();
            }
            return pluginsOk;
        }

        public void Repair(string source, string destination)
        {
            using (ElevatedFileAccessLayer fileAccessLayer = new ElevatedFileAccessLayer())
            {
                try
                {
                    fileAccessLayer.FileCopy(source, destination, true);
                    ErrorLogging.AppendLog("Restored fensaTia.xla", Issue.Resolved);
                }
                catch (Exception ex)
                {
                    ErrorLogging.AppendLog("Failed to restore fensaTia.xla ERROR: " + ex.Message, Issue.Detected);
                }
            }
        }

        /// <summary>
        /// Opens the version-specific Options key read-only, and a missing key returns false. Only
        /// values whose names contain "OPEN" (a case-sensitive match) are examined. Each string
        /// value is compared with the path after upper-casing both sides, so a lower-case stored
        /// path still matches.
        /// </summary>
        public static bool IsOpenKeySet(string fensatiaXlaInstallCopy)
        {
            using (var registryKey = Registry.CurrentUser.OpenSubKey(
                string.Format(@"Software\Microsoft\Office\{0}\Excel\Options", OfficeStatus.GetOfficeVersion())))
            {
                if (registryKey == null)
                    return false;

                foreach (string k in registryKey.GetValueNames().Where(k => k.Contains("OPEN")).ToList())
                {
                    var value = registryKey.GetValue(k) as string;
                    if (value != null && value.ToUpper().Contains(fensatiaXlaInstallCopy.ToUpper()))
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Rewrites the OPEN values with write access. The first value, in GetValueNames order,
        /// that mentions FENSATIA.XLA anywhere is set to the given path, and any later such values
        /// are deleted, so only one remains. If none mention it, a new OPEN value is added. When
        /// the Options key is missing nothing is written, and any exception is logged instead of
        /// thrown.
        /// </summary>
        public void RepairOpenKey(string fensatiaXlaInstallCopy)
        {
            try
            {
                using (var registryKey = Registry.CurrentUser.OpenSubKey(
                    string.Format(@"Software\Microsoft\Office\{0}\Excel\Options", OfficeStatus.GetOfficeVersion()), true))
                {
                    if (registryKey == null)
                        return;

                    bool fensatiaFound = false;
                    var open_subkeys = registryKey.GetValueNames().Where(k => k.Contains("OPEN")).ToList();
                    foreach (string subkey in open_subkeys)
                    {
                        var value = registryKey.GetValue(subkey) as string;
                        if (value != null && value.ToUpper().Contains(@"FENSATIA.XLA"))
                        {
                            //repair the first key to point to the current fensatia install
                            //delete any other fensaTia keys
                            if (!fensatiaFound)
                            {
                                fensatiaFound = true;
                                registryKey.SetValue(subkey, fensatiaXlaInstallCopy);
                                ErrorLogging.AppendLog("Restored fensaTia.xla open key.", Issue.Resolved);
                                continue;
                            }
                            registryKey.DeleteValue(subkey);
                            ErrorLogging.AppendLog("Deleted extra fensaTia.xla open key.", Issue.Resolved);
                            continue;
                        }
                    }
                    if (!fensatiaFound)
                    {
                        //add a key if there is no fensaTia open key yet
                        //use the next OPEN key number (OPEN8, for example) to prevent possible conflicts with other apps.
                        int nextOpenKeyIndex = open_subkeys.Any() ?
                            open_subkeys.Select(n => n.Length > 4 ? int.Parse(n.Substring(4)) : 0).DefaultIfEmpty(0).Max() + 1 : 0;

                        string newKey = @"OPEN" + (nextOpenKeyIndex == 0 ? string.Empty : nextOpenKeyIndex.ToString());
                        registryKey.SetValue(newKey, fensatiaXlaInstallCopy);
                        ErrorLogging.AppendLog("Restored fensaTia.xla open key.", Issue.Resolved);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog("Failed to restore fensaTia.xla: " + ex.Message, Issue.Detected);
            }
        }

        /// <summary>
        /// Reads QFE_Montreal from the same Options key as the OPEN check. Here the key is given in
        /// full HKEY_CURRENT_USER form, and false is passed as the fallback.
        /// </summary>
        public static bool IsQFE_MONTREAL_KeySet()
        {
            return RegistryHelper.GetBoolSafely(
                string.Format(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\{0}\Excel\Options", OfficeStatus.GetOfficeVersion()), 
                "QFE_Montreal", false);
        }

        public static void Repair_QFE_MONTREAL_KeySet()
        {
            try
            {
                // Registry.SetValue creates the Options key if it is absent and stores
                // QFE_Montreal as DWORD 1. Failures are logged, not thrown.
                Registry.SetValue(string.Format(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Office\{0}\Excel\Options", OfficeStatus.GetOfficeVersion()), 
                    "QFE_Montreal", 1, RegistryValueKind.DWord);
                ErrorLogging.AppendLog("Restored QFE_Montreal", Issue.Resolved);
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog("Failed to restore QFE_Montreal ERROR: " + ex.Message, Issue.Detected);
            }
        }
    }
}
