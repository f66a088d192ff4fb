/*
 * Checks and repairs the current user's Office ribbon add-ins. IsRibbonsPluginsValid takes every
 * .vsto in the WM folder from Paths, finds the dll of the same name under Apps\2.0 and assembly in
 * local app data, and compares each copy with the dll beside the .vsto through
 * FileValidation.IsValid, recording mismatches in InvalidFiles. UninstallVstos feeds that result
 * to GetVstoUninstallers, runs each uninstall command, then deletes the cached folders and
 * manifests for the invalid names. The registry helpers read or set the add-ins' LoadBehavior and
 * the auto-enable flag under HKCU, and ReinstallVsto runs the installer against one .vsto. The
 * class keeps no state beyond the two trace prefixes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ApplicationChecker.Models;
using ApplicationChecker.Enums;
using Microsoft.Win32;

namespace ApplicationChecker
{
    public static class VstoUtilities
    {
        /// <summary>
        /// Checks the Vsto files
        /// </summary>
        /// <returns></returns>
        public static IRibbonFileValidationInfoModel IsRibbonsPluginsValid()
        {
            // The result starts valid and is only ever set to invalid; IsRepairable becomes true
            // only when a dll is missing or differs.
            IRibbonFileValidationInfoModel ribbonFileValidationInfo = new RibbonFileValidationInfoModel
            {
                IsValid = true
            };

            // With no WM path there is nothing to compare against, so the result is invalid, not
            // repairable, and InvalidFiles stays empty.
            if (string.IsNullOrWhiteSpace(Paths.GetGaldalinEngagementWmPath()))
            {
                ribbonFileValidationInfo.IsValid = false;
                ribbonFileValidationInfo.IsRepairable = false;
                return ribbonFileValidationInfo;
            }

            var di = new DirectoryInfo(Paths.GetGaldalinEngagementWmPath());

            // Each .vsto name drives the search; "X.vsto" becomes the dll name "X.dll" through a
            // plain text Replace.
            var vstoFiles = di.GetFiles("*.vsto").ToList();

            // Without Apps\2.0 nothing is compared, and the else branch below marks the result
            // invalid and not repairable.
            if (Directory.Exists(Path.Combine(Paths.GetAppDataLocalFilePath(), "Apps\\2.0")))
            {
                foreach (var vstoFile in vstoFiles)
                {
                    // get dll with metadata
                    var filesWithMetaData = new DirectoryInfo(Path.Combine(Paths.GetAppDataLocalFilePath(), "Apps\\2.0"))
                        .GetFiles(vstoFile.Name.Replace("vsto", "dll"), SearchOption.AllDirectories).ToList();

                    // A dll with no cached copy still counts as repairable, and its expected name
                    // is recorded so the uninstaller lookup and the deletion can match it.
                    if (filesWithMetaData.Count == 0)
                    {
                        ribbonFileValidationInfo.IsValid = false;
                        ribbonFileValidationInfo.InvalidFiles.Add(vstoFile.Name.Replace("vsto", "dll"));
                        ribbonFileValidationInfo.IsRepairable = true;
                    }

                    // Every cached copy in any subfolder is compared with the dll next to the
                    // .vsto, and each mismatch adds that copy's name, so one name can be listed
                    // several times.
                    foreach (var fileWithMetaData in filesWithMetaData)
                    {
                        if (!FileValidation.IsValid(vstoFile.FullName.Replace("vsto", "dll"), fileWithMetaData.FullName))
                        {
                            ribbonFileValidationInfo.IsValid = false;
                            ribbonFileValidationInfo.InvalidFiles.Add(fileWithMetaData.Name);
                            ribbonFileValidationInfo.IsRepairable = true;
                        }
                    }

                    // get dll that is loaded when Excel is started
                    if (Directory.Exists(Path.Combine(Paths.GetAppDataLocalFilePath(), "assembly")))
                    {
                        // The assembly folder is checked only if present, and its copies are
                        // compared the same way.
                        var dlls = new DirectoryInfo(Path.Combine(Paths.GetAppDataLocalFilePath(), "assembly"))
                            .GetFiles(vstoFile.Name.Replace("vsto", "dll"), SearchOption.AllDirectories).ToList();

                        foreach (var dll in dlls)
                        {
                            if (!FileValidation.IsValid(vstoFile.FullName.Replace("vsto", "dll"), dll.FullName))
                            {
                                ribbonFileValidationInfo.IsValid = false;
                                ribbonFileValidationInfo.InvalidFiles.Add(dll.Name);
                                ribbonFileValidationInfo.IsRepairable = true;
                            }
                        }
                    }
                }
            }
            else
            {
                ribbonFileValidationInfo.IsValid = false;
                // The list is replaced, not appended to, so InvalidFiles then holds only this
                // message.
                ribbonFileValidationInfo.InvalidFiles = new List<string>()
                {
                    {"Office not installed or Excel not opened for the first time."}
                };
                ribbonFileValidationInfo.IsRepairable = false;
            }

            return ribbonFileValidationInfo;
        }

        /// <summary>
        /// Checks if the Excel Ribbon is autoloaded.
        /// </summary>
        /// <returns></returns>
        public static bool IsExcelRibbonAutoloaded()
        {
            // True only when the Excel add-in key exists and LoadBehavior reads back as "3"; a
            // missing key or value gives false.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\Galdalin.Ribbon.ExcelAddIn");
            return regKey != null && regKey.GetValue("LoadBehavior") != null &&
                   regKey.GetValue("LoadBehavior").ToString().Equals("3");
        }

        /// <summary>
        /// Checks if the Word Ribbon is autoloaded.
        /// </summary>
        /// <returns></returns>
        public static bool IsWordRibbonAutoloaded()
        {
            // Same test as the Excel check, on the Word add-in key.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word\Addins\Galdalin.Ribbon.WordAddIn");
            return regKey != null && regKey.GetValue("LoadBehavior") != null &&
                   regKey.GetValue("LoadBehavior").ToString().Equals("3");
        }

        /// <summary>
        /// Checks if the vsto addin was set to be auto-enabled.
        /// </summary>
        /// <returns></returns>
        public static bool AreRibbonsAutoEnabled()
        {
            // True only when AutoEnableEngagementRibbon reads "1", the value
            // EnableAutoEnableEngagementRibbon writes.
            RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\SelvarenEngagement30\WM");
            return regKey != null && regKey.GetValue("AutoEnableEngagementRibbon") != null &&
                   regKey.GetValue("AutoEnableEngagementRibbon").ToString().Equals("1");
        }

        public static void UninstallVstos()
        {
            // Nothing is removed unless AreAnyRunningCurrentUser(true, false) returns null.
            if (ApplicationsRunning.AreAnyRunningCurrentUser(true, false) == null)
            {
                // Validation has to run first because its InvalidFiles list drives both the
                // uninstaller lookup and the folder deletion, and uninstalls run before the files
                // are removed.
                IRibbonFileValidationInfoModel ribbonFileValidationInfo = IsRibbonsPluginsValid();

                Dictionary<string, string> vstoUninstallers = GetVstoUninstallers(ribbonFileValidationInfo);

                foreach (var vstoUninstaller in vstoUninstallers)
                {
                    RunVstoRemove(vstoUninstaller.Key, vstoUninstaller.Value);
                }

                RemoveInstalledRibbonDllsAndManifest(ribbonFileValidationInfo);
            }
        }

        public static void RemoveInstalledRibbonDllsAndManifest(IRibbonFileValidationInfoModel rfvi)
        {
            // For a dll at ...\A\B\name.dll this deletes folder B recursively, then
            // A\manifests\B.manifest and A\manifests\B.cdf-ms if they exist.
            List<IRibbonFileInfoModel> ribbonFileInfoModels = GetRibbonFileInfo(rfvi);
            foreach (var ribbonFileInfo in ribbonFileInfoModels)
            {
                // The existence check matters because repeated names in InvalidFiles give several
                // entries for one folder, and only the first deletes it.
                if (ribbonFileInfo.RibbonPath.Directory != null)
                {
                    if (Directory.Exists(ribbonFileInfo.RibbonPath.Directory.FullName))
                        Directory.Delete(ribbonFileInfo.RibbonPath.Directory.FullName, true);
                }

                foreach (var extension in new[] { ".manifest", ".cdf-ms" })
                {
                    if (ribbonFileInfo.DirectoryPath.Parent != null)
                    {
                        var manifestPath = Path.Combine(ribbonFileInfo.DirectoryPath.Parent.FullName, "manifests",
                            ribbonFileInfo.DirectoryPath.Name + extension);
                        if (File.Exists(manifestPath))
                        {
                            File.Delete(manifestPath);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the same folders and manifests as the method above, but for every dll named
        /// after a .vsto in the WM folder, valid or not.
        /// </summary>
        public static void RemoveAllInstalledRibbonDllsAndManifest()
        {
            List<IRibbonFileInfoModel> ribbonFileInfoModels = GetAllRibbonFileInfo();

            foreach (var ribbonFileInfo in ribbonFileInfoModels)
            {
                if (ribbonFileInfo.RibbonPath.Directory != null)
                {
                    if (Directory.Exists(ribbonFileInfo.RibbonPath.Directory.FullName))
                        Directory.Delete(ribbonFileInfo.RibbonPath.Directory.FullName, true);
                }

                foreach (var extension in new[] { ".manifest", ".cdf-ms" })
                {
                    if (ribbonFileInfo.DirectoryPath.Parent != null)
                    {
                        var manifestPath = Path.Combine(ribbonFileInfo.DirectoryPath.Parent.FullName, "manifests",
                            ribbonFileInfo.DirectoryPath.Name + extension);
                        if (File.Exists(manifestPath))
                        {
                            File.Delete(manifestPath);
                        }
                    }
                }
            }
        }

        public static void EnableExcelAutoload()
        {
            // The key is opened writable but never created, so an absent add-in key is left
            // absent; the int 3 reads back as "3" in IsExcelRibbonAutoloaded.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Excel\Addins\Galdalin.Ribbon.ExcelAddIn", true))
            {
                if (regKey != null)
                    regKey.SetValue("LoadBehavior", 3);
            }
        }

        public static void EnableAutoEnableEngagementRibbon()
        {
            // Writes 1, which AreRibbonsAutoEnabled then reads as enabled; an absent key is not
            // created.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\SelvarenEngagement30\WM", true))
            {
                if (regKey != null)
                    regKey.SetValue("AutoEnableEngagementRibbon", 1);
            }
        }

        public static void EnableWordAutoload()
        {
            // Word counterpart of EnableExcelAutoload, with the same rule for an absent key.
            using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\Word\Addins\Galdalin.Ribbon.WordAddIn", true))
            {
                if (regKey != null)
                    regKey.SetValue("LoadBehavior", 3);
            }
        }

        /// <summary>
        /// Maps each invalid dll name without ".dll" to a silent uninstall command, taken from an
        /// HKCU Uninstall subkey whose DisplayName equals that name.
        /// </summary>
        private static Dictionary<string, string> GetVstoUninstallers(IRibbonFileValidationInfoModel rfvi)
        {
            var noimp = new Dictionary<string, string>();
            try
            {
                using (RegistryKey regKey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall"))
                {
                    if (regKey != null)
                    {
                        foreach (var subkeyname in regKey.GetSubKeyNames())
                        {
                            RegistryKey subkey = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall\" + subkeyname);
                            if (subkey != null)
                            {
                                var displayName = subkey.GetValue("DisplayName")?.ToString();

                                foreach (var invalidInfo in rfvi.InvalidFiles)
                                {
                                    // For example, the entry "Foo.dll" matches a subkey with
                                    // DisplayName "Foo"; the break stops at the first match for
                                    // this subkey.
                                    if (displayName == invalidInfo.Replace(".dll", string.Empty))
                                    {
                                        var uninstallPath = "\"" + subkey.GetValue("UninstallString")?.ToString();
                                        // The opening quote and the inserted text close the quote
                                        // after ".exe" and add /S, so "C:\x\setup.exe /y" becomes
                                        // "\"C:\x\setup.exe\" /S /y".
                                        uninstallPath = uninstallPath.Insert(uninstallPath.IndexOf(".exe", StringComparison.Ordinal) + 4, "\" /S");
                                        // A second subkey with the same DisplayName makes Add
                                        // throw; the catch below traces it and the entries
                                        // gathered so far are returned.
                                        noimp.Add(invalidInfo.Replace(".dll", string.Empty), uninstallPath);
                                        break;
                                    }
                                }
                            }

                            subkey?.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the scan is only traced, so callers get whatever was collected
                // before it.
                Trace.WriteLine(DebugErrorMsg + MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }

            return noimp;
        }

        /// <summary>
        /// Runs one uninstall command through cmd.exe /c with no window and blocks until it ends;
        /// the exit code is not read, and start errors are traced, not thrown.
        /// </summary>
        private static void RunVstoRemove(string vstoName, string vstoUninstallPath)
        {
            Trace.WriteLine(DebugInfoMethodMsg + "VSTO processing name: " + vstoName);
            Trace.WriteLine(DebugInfoMethodMsg + "VSTO processing uninstall: " + vstoUninstallPath);
            try
            {
                var psi = new ProcessStartInfo("cmd.exe")
                {
                    WorkingDirectory = Environment.SystemDirectory,
                    CreateNoWindow = true,
                    ErrorDialog = true,
                    Arguments = "/c " + vstoUninstallPath
                };
                Trace.WriteLine(DebugInfoMethodMsg + "args for the uninstall: " + psi.Arguments);
                var process = Process.Start(psi);
                process?.WaitForExit();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(DebugErrorMsg + "Error uninstalling (" + vstoName + ")");
                Trace.WriteLine(DebugErrorMsg + MethodBase.GetCurrentMethod().Name + " : " + ex.Message);
            }
        }

        /// <summary>
        /// Collects every cached copy of each invalid dll name from both Apps\2.0 and assembly,
        /// duplicates included.
        /// </summary>
        private static List<IRibbonFileInfoModel> GetRibbonFileInfo(IRibbonFileValidationInfoModel rfvi)
        {
            var filesToDelete = new List<IRibbonFileInfoModel>();
            foreach (var invalidFile in rfvi.InvalidFiles)
            {
                CleanupVstoDlls(invalidFile, filesToDelete, "Apps\\2.0");
                CleanupVstoDlls(invalidFile, filesToDelete, "assembly");
            }

            return filesToDelete;
        }

        /// <summary>
        /// Only gathers entries: each file with this name anywhere under the given local app data
        /// folder is added with its folder, and nothing is deleted here.
        /// </summary>
        private static void CleanupVstoDlls(string corruptDllName, List<IRibbonFileInfoModel> filesToDelete, string path)
        {
            if (Directory.Exists(Path.Combine(Paths.GetAppDataLocalFilePath(), path)))
            {
                var corruptDlls = new DirectoryInfo(Path.Combine(Paths.GetAppDataLocalFilePath(), path))
                    .GetFiles(corruptDllName, SearchOption.AllDirectories).ToList();
                foreach (var dll in corruptDlls)
                {
                    var rfiv = new RibbonFileInfoModel
                    {
                        RibbonPath = dll
                    };

                    if (dll.DirectoryName != null)
                        rfiv.DirectoryPath = new DirectoryInfo(dll.DirectoryName);

                    filesToDelete.Add(rfiv);
                }
            }
        }

        /// <summary>
        /// Like GetRibbonFileInfo, but names come from the .vsto files rather than from a
        /// validation result.
        /// </summary>
        private static List<IRibbonFileInfoModel> GetAllRibbonFileInfo()
        {
            var filesToDelete = new List<IRibbonFileInfoModel>();

            CleanupAllVstoDlls(filesToDelete, "Apps\\2.0");
            CleanupAllVstoDlls(filesToDelete, "assembly");

            return filesToDelete;
        }

        /// <summary>
        /// Expects the WM folder to exist; GetFiles throws otherwise. A missing cache folder adds nothing.
        /// </summary>
        private static void CleanupAllVstoDlls(List<IRibbonFileInfoModel> filesToDelete, string path)
        {
            if (!Directory.Exists(Path.Combine(Paths.GetAppDataLocalFilePath(), path)))
                return;
            var di = new DirectoryInfo(Paths.GetGaldalinEngagementWmPath());

            var vstoFiles = di.GetFiles("*.vsto").ToList();

            // Each .vsto name searches the whole cache folder, so a dll found under several
            // subfolders adds one entry each.
            foreach (var vstoFile in vstoFiles)
            {
                var corruptDlls = new DirectoryInfo(Path.Combine(Paths.GetAppDataLocalFilePath(), path))
                    .GetFiles(vstoFile.Name.Replace("vsto", "dll"), SearchOption.AllDirectories).ToList();
                foreach (var dll in corruptDlls)
                {
                    var rfiv = new RibbonFileInfoModel
                    {
                        RibbonPath = dll
                    };

                    if (dll.DirectoryName != null)
                        rfiv.DirectoryPath = new DirectoryInfo(dll.DirectoryName);

                    filesToDelete.Add(rfiv);
                }
            }
        }

        /// <summary>
        /// Runs the installer from Paths hidden with "/S /I" and the quoted full path of the named
        /// .vsto, e.g. "X.vsto" under the WM folder, and waits for it; exceptions reach the caller.
        /// </summary>
        public static void ReinstallVsto(string vstoName)
        {

            // The installer path is wrapped in quotes so a path with spaces stays one file name.
            var filename = @"""" + Paths.GetVstoInstallerPath() + @"""";
            var arg = string.Format(@"/S /I ""{0}""", Path.Combine(Paths.GetGaldalinEngagementWmPath(), vstoName));

            var p = new Process
            {
                StartInfo = new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = filename,
                    Arguments = arg
                }
            };
            p.Start();
            p.WaitForExit();
        }

        /// <summary>
        /// Prefixes put before every trace line this class writes, so its messages can be picked
        /// out of the trace output.
        /// </summary>
        public static string DebugInfoMethodMsg { get; } = "-Galdalin->>information: ";
        public static string DebugErrorMsg { get; } = "-Galdalin->>error in CA method: ";
    }
}
