/*
 * Checks and repairs the add-in files and Office and Adobe settings the application depends on. It
 * reports results either as plain booleans or as response models that carry a status and a
 * message. Installation state is read from the registry, file checks go to FileValidation with an
 * installed-file path and a golden-copy path, and ribbon checks are forwarded to VstoUtilities.
 * Before changing anything, each repair asks ApplicationsRunning whether the affected program is
 * open and stops if it is. A repair then either copies a template from the Utilities folder under
 * the engagement WM path, or extracts embedded assemblies, runs ProcessWrapper.exe with a mode
 * switch, waits for it and cleans up.
 */
using ApplicationChecker.Models;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace ApplicationChecker
{
    public static class Plugins
    {
        /// <summary>
        /// True only when the Acrobat.exe App Paths key exists under HKLM and its default (unnamed)
        /// value is a non-blank string; a missing key or a default value that is not a string both
        /// give false.
        /// </summary>
        public static bool IsAdobeAcrobatInstalled()
        {
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\Acrobat.exe");

            if (regkey == null) { return false; }
            if (string.IsNullOrWhiteSpace(regkey.GetValue(null) as string)) { return false; }

            return true;
        }

        /// <summary>
        /// Same test as IsAdobeAcrobatInstalled, against the AcroRd32.exe App Paths entry.
        /// </summary>
        public static bool IsAdobeReaderInstalled()
        {
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\AcroRd32.exe");

            if (regkey == null) { return false; }
            if (string.IsNullOrWhiteSpace(regkey.GetValue(null) as string)) { return false; }

            return true;
        }

        /// <summary>
        /// Requires the WM key and a KnowledgeCoachWPTemplates value that converts to exactly 1; a
        /// missing key, a missing value or any other number gives false, e.g. a DWORD 0 returns
        /// false while a DWORD 1 or the string "1" returns true.
        /// </summary>
        public static bool IsKnowledgeCoachInstalled()
        {
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\WOW6432Node\SelvaRenENGAGEMENT30\WM");

            if (regkey == null) { return false; }

            if (regkey.GetValue("KnowledgeCoachWPTemplates") == null) { return false; }

            if (Convert.ToInt32(regkey.GetValue("KnowledgeCoachWPTemplates")) != 1) { return false; }

            return true;
        }

        /// <summary>
        /// Each validity check passes the installed-file path getter as a method group, so
        /// FileValidation decides when to call it, while the golden-copy path is computed here
        /// before the call.
        /// </summary>
        public static bool IsFensatiaXlaValid()
        {
            return FileValidation.IsValid(Paths.GetFensatiaXlaFilePath, Paths.GetFensatiaXlaGoldenCopyFilePath());
        }

        public static bool IsFensatiaDotValid()
        {
            return FileValidation.IsValid(Paths.GetFensatiaDotFilePath, Paths.GetFensatiaDotGoldenCopyFilePath());
        }

        public static bool IsTorreZaDotValid()
        {
            return FileValidation.IsValid(Paths.GetTorreZaDotFilePath, Paths.GetTorreZaDotGoldenCopyFilePath());
        }

        public static bool IsKnowledgeCoachDotValid()
        {
            return FileValidation.IsValid(Paths.GetKnowledgeCoachDotFilePath, Paths.GetKnowledgeCoachDotGoldenCopyFilePath());
        }

        public static bool IsAdobeAcrobatPluginValid()
        {
            return FileValidation.IsValid(Paths.GetAdobeAcrobatPluginFilePath, Paths.GetAdobeAcrobatPluginGoldenCopyFilePath());
        }

        public static bool IsAdobeReaderPluginValid()
        {
            return FileValidation.IsValid(Paths.GetAdobeReaderPluginFilePath, Paths.GetAdobeReaderPluginGoldenCopyFilePath());
        }

        /// <summary>
        /// Combines installation and plugin validity for both Adobe products into one model. Each
        /// branch re-runs the registry and file checks instead of caching them. Together the
        /// branches cover every combination of the four results, so the final else returns the
        /// model as constructed only if repeated calls give different answers.
        /// </summary>
        public static IIsValidResponseModel IsAdobeAcrobatAndReaderValid()
        {
            IIsValidResponseModel model = new IsValidResponseModel();

            if (!IsAdobeAcrobatInstalled() && !IsAdobeReaderInstalled())
            {
                model.IsInstalled = false;
                model.IsValid = false;
                model.Message = "Neither Acrobat or Reader is installed";
                return model;
            }
            else if (IsAdobeAcrobatInstalled() && IsAdobeAcrobatPluginValid() && IsAdobeReaderInstalled() && IsAdobeReaderPluginValid())
            {
                model.IsInstalled = true;
                model.IsValid = true;
                model.Message = "Acrobat and Reader plugins are valid";
                return model;
            }
            else if (IsAdobeAcrobatInstalled() && IsAdobeAcrobatPluginValid() && !IsAdobeReaderInstalled())
            {
                model.IsInstalled = true;
                model.IsValid = true;
                model.Message = "Acrobat plugin is valid.";
                return model;
            }
            else if (IsAdobeReaderInstalled() && IsAdobeReaderPluginValid() && !IsAdobeAcrobatInstalled())
            {
                model.IsInstalled = true;
                model.IsValid = true;
                model.Message = "Reader plugin is valid";
                return model;
            }
            else if (IsAdobeAcrobatInstalled() && !IsAdobeAcrobatPluginValid() && IsAdobeReaderInstalled() && !IsAdobeReaderPluginValid())
            {
                // From this branch on, at least one installed product has an invalid plugin, so
                // IsValid is false while IsInstalled stays true.
                model.IsInstalled = true;
                model.IsValid = false;
                model.Message = "Acrobat and Reader plugins are invalid";
                return model;
            }
            else if (IsAdobeAcrobatInstalled() && !IsAdobeAcrobatPluginValid() && IsAdobeReaderInstalled() && IsAdobeReaderPluginValid())
            {
                model.IsInstalled = true;
                model.IsValid = false;
                model.Message = "Acrobat plugin is invalid";
                return model;
            }
            else if (IsAdobeAcrobatInstalled() && IsAdobeAcrobatPluginValid() && IsAdobeReaderInstalled() && !IsAdobeReaderPluginValid())
            {
                model.IsInstalled = true;
                model.IsValid = false;
                model.Message = "Acrobat plugin is invalid";
                return model;
            }
            else if (IsAdobeAcrobatInstalled() && !IsAdobeAcrobatPluginValid() && !IsAdobeReaderInstalled())
            {
                model.IsInstalled = true;
                model.IsValid = false;
                model.Message = "Acrobat plugin is invalid";
                return model;
            }
            else if (IsAdobeReaderInstalled() && !IsAdobeReaderPluginValid() && !IsAdobeAcrobatInstalled())
            {
                model.IsInstalled = true;
                model.IsValid = false;
                model.Message = "Reader plugin is invalid";
                return model;
            }
            else { return model; }
        }

        /// <summary>
        /// Ribbon checks below are forwarded unchanged to VstoUtilities.
        /// </summary>
        public static IRibbonFileValidationInfoModel IsRibbonsPluginsValid()
        {
            return VstoUtilities.IsRibbonsPluginsValid();
        }

        public static bool IsExcelRibbonAutoloaded()
        {
            return VstoUtilities.IsExcelRibbonAutoloaded();
        }

        public static bool IsWordRibbonAutoloaded()
        {
            return VstoUtilities.IsWordRibbonAutoloaded();
        }

        public static bool AreRibbonsAutoEnabled()
        {
            return VstoUtilities.AreRibbonsAutoEnabled();
        }

        /// <summary>
        /// Reports whether the Excel .xlb folder holds exactly one excel??.xlb file. A missing
        /// folder counts as valid but not installed, and zero matching files leaves the model as
        /// constructed.
        /// </summary>
        public static IIsValidResponseModel MultipleExcelXlbFiles()
        {
            IIsValidResponseModel model = new IsValidResponseModel();
            DirectoryInfo di = new DirectoryInfo(Paths.GetExcelXlbFilePath());

            if (!di.Exists)
            {
                model.IsInstalled = false;
                model.IsValid = true;
                model.Message = "Office may not be installed or Excel not opened for the first time";
                return model;
            }

            FileInfo[] files = di.GetFiles("excel??.xlb");

            if (files.Length == 1)
            {
                model.IsInstalled = true;
                model.IsValid = true;
                model.Message = "Good";
                model.AdditionalInformation1 = files[0].ToString();
            }
            else if (files.Length > 1)
            {
                model.IsInstalled = true;
                model.IsValid = false;
                model.Message = "Click to delete older xlb files";
                // Substring(5, 2) takes the two characters after "excel", and the older list keeps
                // entries whose text does not contain the latest number. For excel14.xlb and
                // excel15.xlb, the versions are "14" and "15" and the latest is 15, so
                // AdditionalInformation1 is "excel15.xlb" and AdditionalInformation2 is
                // "version(s) 14".
                var versions = files.Select(n => n.Name.Substring(5, 2)).ToArray();
                var latestVersion = versions.Select(l => int.Parse(l.ToString())).Max();
                model.AdditionalInformation1 = $"excel{latestVersion}.xlb";
                var allOlderVersions = versions.Where(o => !o.Contains(latestVersion.ToString())).ToArray();
                model.AdditionalInformation2 = $"version(s) {string.Join(", ", allOlderVersions)}";
            }

            return model;
        }

        /// <summary>
        /// Runs every repair in sequence, but only when AreAnyRunningAnyUser returns null; any
        /// non-null result stops it before anything changes. The .xlb cleanup and template copies
        /// run first, the Knowledge Coach template only when that product is installed, and
        /// ProcessWrapper.exe with /all last.
        /// </summary>
        public static void RestoreAll(bool usePopups = false)
        {
            if (ApplicationsRunning.AreAnyRunningAnyUser(usePopups) != null)
            {
                return;
            }

            RemoveExtraXlbs(usePopups);
            RestoreFensatiaDot(usePopups);
            RestoreTorreZaDot(usePopups);

            if (IsKnowledgeCoachInstalled())
            {
                RestoreKnowledgeCoachDot(usePopups);
            }

            try
            {
                // Embedded assemblies are extracted before the wrapper starts and removed only
                // after WaitForExit returns, so they exist for the child's whole run; a
                // Win32Exception from starting the wrapper is caught and the method returns.
                ExtractEmbeddedAssemblies.Execute(ExtractEmbeddedAssemblies.AssemblyList.All);
                var arguments = "/all";

                Process restore = new Process();
                restore.StartInfo = new ProcessStartInfo
                {
                    FileName = "ProcessWrapper.exe",
                    Arguments = arguments,
                };

                restore.Start();
                restore.WaitForExit();
                ExtractEmbeddedAssemblies.CleanupExtractedAssemblies();
            }
            catch (Win32Exception e)
            {
                var errorCode = e.NativeErrorCode;
            }
        }

        /// <summary>
        /// Same ProcessWrapper sequence as RestoreAll with the /e switch, gated on
        /// IsAnyExcelRunning(true) instead of the all-users check.
        /// </summary>
        public static void RestoreFensatiaXla()
        {
            if (ApplicationsRunning.IsAnyExcelRunning(true))
            {
                return;
            }

            try
            {
                ExtractEmbeddedAssemblies.Execute(ExtractEmbeddedAssemblies.AssemblyList.All);
                var arguments = "/e";

                Process restore = new Process();
                restore.StartInfo = new ProcessStartInfo
                {
                    FileName = "ProcessWrapper.exe",
                    Arguments = arguments,
                };

                restore.Start();
                restore.WaitForExit();
                ExtractEmbeddedAssemblies.CleanupExtractedAssemblies();
            }
            catch (Win32Exception e)
            {
                var errorCode = e.NativeErrorCode;
            }
        }

        /// <summary>
        /// Skips the copy while Word is running; the TorreZa and Knowledge Coach restores below
        /// copy without this check.
        /// </summary>
        public static void RestoreFensatiaDot(bool usePopups = false)
        {
            if (ApplicationsRunning.IsWinWordRunning(usePopups))
            {
                return;
            }

            RestorePluginFile("fensatia.dot", Paths.GetFensatiaDotFilePath(), usePopups);
        }

        public static void RestoreTorreZaDot(bool usePopups = false)
        {
            RestorePluginFile("Galdalin.TorreZa.dot", Paths.GetTorreZaDotFilePath(), usePopups);
        }

        public static void RestoreKnowledgeCoachDot(bool usePopups = false)
        {
            RestorePluginFile("Galdalin.KnowledgeCoach.dot", Paths.GetKnowledgeCoachDotFilePath(), usePopups);
        }

        /// <summary>
        /// Same ProcessWrapper sequence with /a, skipped while any Adobe product is running.
        /// </summary>
        public static void RestoreAdobePlugins()
        {
            if (ApplicationsRunning.IsAnyAdobeRunning(true))
            {
                return;
            }

            try
            {
                ExtractEmbeddedAssemblies.Execute(ExtractEmbeddedAssemblies.AssemblyList.All);
                var arguments = "/a";

                Process restore = new Process();
                restore.StartInfo = new ProcessStartInfo
                {
                    FileName = "ProcessWrapper.exe",
                    Arguments = arguments,
                };

                restore.Start();
                restore.WaitForExit();
                ExtractEmbeddedAssemblies.CleanupExtractedAssemblies();
            }
            catch (Win32Exception e)
            {
                var errorCode = e.NativeErrorCode;
            }
        }

        /// <summary>
        /// Copies the named template from the Utilities folder under the engagement WM path onto
        /// the destination, overwriting an existing file. Every failure is caught; with usePopups
        /// it is shown as an error dialog, otherwise nothing is reported.
        /// </summary>
        private static void RestorePluginFile(string source, string destination, bool usePopups = false)
        {
            try
            {
                File.Copy(Path.Combine(Paths.GetGaldalinEngagementWmPath(), "Utilities", source), destination, true);
            }
            catch (Exception ex)
            {
                if (usePopups)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return;
            }
        }

        /// <summary>
        /// The validation result is read before UninstallVstos runs, so the invalid-file list
        /// reflects the state before removal. Each name has .dll replaced with .vsto to name the
        /// manifest to reinstall, e.g. Sample.dll becomes Sample.vsto.
        /// </summary>
        public static void RestoreRibbons()
        {
            IRibbonFileValidationInfoModel info = VstoUtilities.IsRibbonsPluginsValid();

            VstoUtilities.UninstallVstos();

            foreach (var invalidFile in info.InvalidFiles)
            {
                VstoUtilities.ReinstallVsto(invalidFile.Replace(".dll", ".vsto"));
            }
        }

        /// <summary>
        /// Keeps only the highest-numbered excel??.xlb and deletes the rest. It does nothing while
        /// Excel is running, when no file matches, or when the folder is missing, in which case it
        /// shows an optional error popup.
        /// </summary>
        public static void RemoveExtraXlbs(bool usePopups = false)
        {
            if (ApplicationsRunning.IsExcelRunning(usePopups))
            {
                return;
            }

            if (!Directory.Exists(Paths.GetExcelXlbFilePath()))
            {
                if (usePopups)
                {
                    MessageBox.Show($"Path does not exist: {Paths.GetExcelXlbFilePath()}", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return;
            }

            DirectoryInfo di = new DirectoryInfo(Paths.GetExcelXlbFilePath());
            FileInfo[] foundXlbFiles = di.GetFiles("excel??.xlb");

            if (foundXlbFiles.Length == 0)
            {
                return; //no excel??.xlb files found
            }

            // The two characters after "excel" are parsed as a number and the maximum is rebuilt
            // as a file name. For excel14.xlb, excel15.xlb and excel16.xlb the kept name is
            // excel16.xlb; the comparison below ignores case, so Excel16.xlb is kept as well.
            List<int> allNumbers = foundXlbFiles.Select(f => int.Parse(f.Name.Substring(5, 2))).ToList();
            string highestNumberedXlb = $"excel{allNumbers.Max()}.xlb";

            foreach (var file in foundXlbFiles)
            {
                if (!file.Name.Equals(highestNumberedXlb, StringComparison.CurrentCultureIgnoreCase))
                {
                    file.Delete(); //delete all the excel.xlb files that are not the highest numbered
                }
            }
        }
    }
}
