/*
 * Checks that an Office ribbon add-in is correctly installed for the current user and repairs it
 * when it is not. ValidateAndRepair runs three checks in a fixed order: the cached add-in DLLs
 * against the reference copy, the VSTO security inclusion registry values, and the Office
 * LoadBehavior value. A failed file check leads to uninstall, deletion of cached leftovers and
 * reinstall from the .vsto manifest, but only once Excel and Word are closed. The registry checks
 * each write their own fix. All checks read the state fixed in the constructor: the ribbon name,
 * the inclusion GUID, the Office application type and the derived inclusion URL.
 */
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.Common;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.AppChecker.PluginValidators
{
    /// <summary>
    /// Validator class for WM add-in.
    /// </summary>
    public class RibbonValidator : IValidator
    {
        /// <summary>
        /// Serves as the base file name for the .dll and .vsto files, as the subkey name under
        /// Office Addins, and as the DisplayName matched, ignoring case, in the uninstall entries.
        /// </summary>
        private readonly string _ribbonName;
        /// <summary>
        /// Formatted with "D" (hyphenated, no braces) to name the subkey under
        /// VSTO\Security\Inclusion.
        /// </summary>
        private readonly Guid _securityInclusionGuid;
        /// <summary>
        /// Its enum member name is placed into the Office\{0}\Addins registry path, so that name
        /// must match the Office application's key name.
        /// </summary>
        private readonly OfficeApplicationType _officeApplicationType;
        /// <summary>
        /// Computed once and compared with the registry URL by exact, case-sensitive string
        /// equality, so its slash form and casing must match what RepairSecurityInclusion writes.
        /// </summary>
        private readonly string SecurityInclusionUrl;

        /// <summary>
        /// The key set by MAGE for VSTO applications.
        /// </summary>
        private const string SecurityInclusionPublicKey = "<RSAKeyValue><Modulus>8dmwdWsLDt9dmXP7UdUD7ETHFz5ke+A+4XSLMM9HSjIzLTO8eNgmgS37hGwcYUphBhVAWW9Og6mQdotuHMAePj4tIlLZb/Cp6FREuX3MH449KZEV1F/fnPpPey8Z97BEJyWiwlGBafhcTF0u5jw2aTVjOXnLzHh8/YoM47TAUvk=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";
        /// <summary>
        /// Plugin validator for Office add-ins.
        /// </summary>
        /// <param name="ribbonName"></param>
        /// <param name="securityInclusionGuid"></param>
        /// <param name="officeApplicationType"></param>
        public RibbonValidator(string ribbonName, Guid securityInclusionGuid, OfficeApplicationType officeApplicationType)
		{
            _ribbonName = ribbonName;
            _securityInclusionGuid = securityInclusionGuid;
            _officeApplicationType = officeApplicationType;
            SecurityInclusionUrl = string.Concat("file:///", Path.Combine(WmRegistryLocalMachine.ApplicationPath, ribbonName), ".vsto").Replace("\\", "/");
        }

        /// <summary>
        /// The ValidateAndRepair is to validate and repair the Ribbon files
        /// </summary>
        /// <returns>If operation success returns true else returns false</returns>
        public bool ValidateAndRepair()
        {
            // Starts true and is cleared by any failed check. Repairs still run after a failure,
            // so false means a problem was detected, whether or not the repair succeeded.
            bool isValid = true;

            // The copy in the application folder is the reference that every cached copy of the
            // ribbon DLL is compared against.
            string goldenDllCopy = Path.Combine(WmRegistryLocalMachine.ApplicationPath, string.Concat(this._ribbonName, ".dll"));
            if (!this.Validate(goldenDllCopy))
            {
                isValid = false;
                ErrorLogging.AppendLog(string.Concat(this._ribbonName, " ribbon not installed/corrupt."), Issue.Detected);
                // File repair runs only if the wait reports that both Excel and Word are closed.
                // Otherwise the method returns at once and the two registry checks below are
                // skipped for this run.
                if (!AppChecker.WaitForOfficeToBeClosed(() => OfficeStatus.IsExcelRunningForCurrentUser() || OfficeStatus.IsWinWordRunningForCurrentUser()))
                {                    
                    ErrorLogging.AppendLog(string.Concat("Failed to restore ", this._ribbonName, " ribbon, one or more Office applications are still running"), Issue.Detected);
                    return false;
                }
                // Repair returns nothing; any exception from uninstall, deletion or reinstall
                // propagates out of ValidateAndRepair.
                this.Repair();
            }
            
            // Check RibbonX IsSecurityInclusionSet is to validate the add-in.
            if (!IsSecurityInclusionSet())
            {
                isValid = false;
                ErrorLogging.AppendLog(String.Concat("Security Inclusion not set for ", this._ribbonName, " ribbon."), Issue.Detected);
                // This fix runs whether or not the file repair above happened, and the value is
                // not checked again afterwards.
                RepairSecurityInclusion();
            }

            // Check RibbonX IsAutoLoadBehaiorSet is behavior is set for the add-in.
            if (!IsAutoLoadBehaiorSet())
            {
                isValid = false;
                ErrorLogging.AppendLog(String.Concat("Auto Load Behavior not set for ", this._ribbonName, " ribbon."), Issue.Detected);
                // As with security inclusion, the repair is not re-verified, so the next run is
                // what confirms it.
                RepairAutoLoadBehavior();
            }

            return isValid;
        }

        /// <summary>
        /// THe Validate is to validate the Ribbon dll file with the source dll.
        /// </summary>
        /// <param name="goldenDllCopy">Source dll.</param>
        /// <returns>If file matches returns true else returns false</returns>
        private bool Validate(string goldenDllCopy)
        {
            try
            {
                // This per-user cache folder must exist. If it is absent the ribbon counts as not
                // installed, and the caller runs a full repair.
                string appsLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Apps\\2.0");

                if (!Directory.Exists(appsLocation))
                {
                    ErrorLogging.AppendLog(String.Concat("Office may not be installed or not opened for the first time, validation of ribbon ", this._ribbonName, " may be incorrect."), Issue.Detected);
                    return false;
                }

                // The search is recursive because the cache can hold several folders, each with
                // its own copy of the DLL.
                var allRibbonDlls = new DirectoryInfo(appsLocation).GetFiles(this._ribbonName + ".dll", SearchOption.AllDirectories).ToList();

                if (!allRibbonDlls.Any())
                    return false;

                // Every copy found must match the reference; a single mismatching copy fails the
                // validation.
                if (!allRibbonDlls.All(dll => FileValidation.IsValid(goldenDllCopy, dll.FullName)))
                    return false;

                string downloadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "assembly");

                // The assembly folder is optional. When it exists, its copies must match as well;
                // when it is absent, only the Apps\2.0 copies decide the result.
                if (Directory.Exists(downloadPath))
                    return new DirectoryInfo(downloadPath).GetFiles(this._ribbonName + ".dll", SearchOption.AllDirectories).All(dll => FileValidation.IsValid(goldenDllCopy, dll.FullName));

                return true;
                
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This Repair is to repair corrupt files.
        /// </summary>
        private void Repair()
        {
            // The order matters: the registered uninstaller runs first, deletion then removes
            // whatever it left, and the reinstall writes fresh files that the next Validate will
            // find.
            this.Uninstall();
            this.DeleteRemainingRibbonFiles();
            this.Reinstall();
        }

        /// <summary>
        /// This Uninstall is to uninstall the Ribbon add-in files.
        /// </summary>
        private void Uninstall()
        {
            try
            {
                using (RegistryKey uninstallRegistryKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Uninstall"))
                {
                    // Looks up each uninstall subkey's DisplayName, read as empty when missing,
                    // and matches it against the ribbon name, ignoring case.
                    bool IsRibbonUninstallEntry(string g)
                        => String.Compare(RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + g, "DisplayName", string.Empty), this._ribbonName, StringComparison.CurrentCultureIgnoreCase) == 0;

                    // Only the first matching entry is used, and a missing Uninstall key yields
                    // null, which skips the uninstall. Trace: the value C:\d\setup.exe /u becomes
                    // "C:\d\setup.exe " /S /u once the opening quote is prefixed and the Replace
                    // is applied.
                    string uninstallString = uninstallRegistryKey?.GetSubKeyNames().Where(IsRibbonUninstallEntry)
                        .Select(g => "\"" + RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + g, "UninstallString", string.Empty).Replace(".exe", ".exe \" /S")).FirstOrDefault();

                    if (!string.IsNullOrEmpty(uninstallString))
                    {
                        // The assembled string is passed to cmd /c as one command line, and
                        // WaitForExit blocks until the uninstaller finishes, so deletion does not
                        // start while it is still running.
                        Process uninstallProcess = Process.Start(new ProcessStartInfo("cmd.exe")
                        {
                            WorkingDirectory = Environment.SystemDirectory,
                            CreateNoWindow = true,
                            ErrorDialog = true,
                            Arguments = string.Concat("/c ", uninstallString)
                        });
                        if (uninstallProcess != null)
                            uninstallProcess.WaitForExit();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Delete the remaining Ribbon files.
        /// </summary>
        private void DeleteRemainingRibbonFiles()
        {
            try
            {
                var allRibbonFiles = new List<FileInfo>();

                // The extensions of the two manifest files removed for each cache folder that
                // holds the ribbon DLL.
                var manifests = new List<String>() 
                { 
                    ".manifest",
                    ".cdf-ms"
                };

                string appsLocation = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Apps\\2.0");
                if (Directory.Exists(appsLocation))
                {
                    allRibbonFiles.AddRange(new DirectoryInfo(appsLocation).GetFiles(this._ribbonName + ".dll", SearchOption.AllDirectories));
                }

                string downloadPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "assembly");
                if (Directory.Exists(downloadPath))
                {
                    allRibbonFiles.AddRange(new DirectoryInfo(downloadPath).GetFiles(this._ribbonName + ".dll", SearchOption.AllDirectories));
                }

                allRibbonFiles.ForEach(fi =>
                {
                    // Manifests sit in a "manifests" folder beside the DLL's folder and are named
                    // after it. For example, ...\x\abc_1\Rb.dll leads to
                    // ...\x\manifests\abc_1.manifest and abc_1.cdf-ms.
                    string manifestDirectory = Path.Combine(fi.Directory.Parent.FullName, "manifests");

                    manifests.ForEach(manifestExtension =>
                    {
                        string manifestFullName = Path.Combine(manifestDirectory, string.Concat(fi.Directory.Name, manifestExtension));

                        if (File.Exists(manifestFullName))
                            File.Delete(manifestFullName);
                    });

                    // Removes the DLL's whole folder recursively, including any other files in it.
                    Directory.Delete(fi.DirectoryName, true);
                });
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// THis Reinstall is to reinstall the Ribbon files.
        /// </summary>
        private void Reinstall()
        {
            try
            {
                // On a 64-bit OS the WOW6432Node view is read. The same suffix is used both for
                // OpenSubKey and for the helper path, so both look at the same key.
                string wow64 = Environment.Is64BitOperatingSystem ? @"\WOW6432Node" : string.Empty;

                string vstlRuntimeUninstall = string.Empty;
                try
                {
                    using (RegistryKey vstoSubKey = Registry.LocalMachine.OpenSubKey(string.Concat(@"SOFTWARE", wow64, @"\Microsoft\VSTO Runtime Setup")))
                    {
                        string GetInstallerPath(string keyName)
                            => RegistryHelper.GetStringSafelyTheRightWay(@"HKEY_LOCAL_MACHINE\SOFTWARE" + wow64 + @"\Microsoft\VSTO Runtime Setup\" + keyName, "InstallerPath", string.Empty);
                        // Takes the first VSTO Runtime Setup subkey with a non-empty
                        // InstallerPath. If the key is missing, vstoSubKey is null and the
                        // resulting exception is traced, which leaves the path empty and leads to
                        // the log-and-return below.
                        vstlRuntimeUninstall = vstoSubKey.GetSubKeyNames().Select(GetInstallerPath).FirstOrDefault(installerPath => !string.IsNullOrEmpty(installerPath));
                    }
                }
                catch (Exception exception)
                {
                    GaldalinTrace.WriteException(exception);
                }

                // Reinstall the ribbon files using the manifest file.
                if (string.IsNullOrEmpty(vstlRuntimeUninstall))
                {
                    ErrorLogging.AppendLog(string.Concat("VSTO Runtime not found, Unable to reinstall ", this._ribbonName, " ribbon."), Issue.Detected);
                    return;
                }
                // Runs the VSTO installer hidden with /S /I against the .vsto next to the
                // application, for example "C:\App\Rb.vsto", and waits for it to exit.
                Process reinstallProcess = Process.Start(new ProcessStartInfo
                {
                    WindowStyle = ProcessWindowStyle.Hidden,
                    FileName = string.Concat('\"', vstlRuntimeUninstall, '\"'),
                    Arguments = string.Concat("/S /I \"", Path.Combine(WmRegistryLocalMachine.ApplicationPath, this._ribbonName), ".vsto\"")
                });

                if (reinstallProcess != null)
                    reinstallProcess.WaitForExit();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The IsSecurityInclusionSet is to validate the add-in for security inclusion.
        /// </summary>
        /// <returns>Where add-in is configured for security inclusion.</returns>
        public bool IsSecurityInclusionSet()
        {
            try
            {
                // Versions below 12 pass without any registry read; from 12 upward both inclusion
                // values must match.
                decimal officeVersion = OfficeStatus.GetOfficeVersion();
                // no security inclusion required for 2003 addins.
                if (officeVersion < 12)
                    return true;

                // check the registry's contents
                string url = RegistryHelper.GetStringSafelyTheRightWay(string.Format(@"HKEY_CURRENT_USER\Software\Microsoft\VSTO\Security\Inclusion\{0:D}", this._securityInclusionGuid), "URL", string.Empty);
                string publicKey = RegistryHelper.GetStringSafelyTheRightWay(string.Format(@"HKEY_CURRENT_USER\Software\Microsoft\VSTO\Security\Inclusion\{0:D}", this._securityInclusionGuid), "PublicKey", string.Empty);

                // Both the URL and the public key must equal the expected strings exactly; a
                // different URL fails before the key is compared.
                if (this.SecurityInclusionUrl == url)
                    return SecurityInclusionPublicKey == publicKey;

                return false;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// THe RepairSecurityInclusion is to configure the Ribbons for security inclusion.
        /// </summary>
        public void RepairSecurityInclusion()
        {
            try
            {
                string securityInclusionKey = string.Format(@"HKEY_CURRENT_USER\Software\Microsoft\VSTO\Security\Inclusion\{0:D}", this._securityInclusionGuid);

                // Overwrites both values, so a partial or stale entry is replaced by the exact
                // strings that IsSecurityInclusionSet expects.
                RegistryHelper.SetStringSafely(securityInclusionKey, "URL", this.SecurityInclusionUrl);
                RegistryHelper.SetStringSafely(securityInclusionKey, "PublicKey", SecurityInclusionPublicKey);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// THe IsAutoLoadBehaiorSet is to validate the Ribbons for configuration to auto attach.
        /// </summary>
        /// <returns>Where ribbon is configured to autoattach.</returns>
        public bool IsAutoLoadBehaiorSet()
        {
            try
            {
                // EnableRibbons Registry key: 0 - ribbons are disabled, 1 - ribbons are enabled.
                if (!AreRibbonsAutoEnabled())
                    return true;

                // The default of -1 distinguishes a missing value from any stored DWORD.
                int loadBehavior = RegistryHelper.GetIntSafely(string.Format(@"HKEY_CURRENT_USER\Software\Microsoft\Office\{0}\Addins\{1}", this._officeApplicationType, this._ribbonName), "LoadBehavior", -1);
                // No Load Behavior Registry setting exists 
                // this validation returns true by default, it allows the ribbon to be loaded by Office
                if (loadBehavior != -1) //-1 means the Registry Key Does not exist
                    return loadBehavior == 3;

                // A missing value counts as valid, so nothing is written when the Addins entry has
                // no LoadBehavior.
                return true;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// THe RepairAutoLoadBehavior is to configure the behavior of the Ribbons.
        /// </summary>
        public void RepairAutoLoadBehavior()
        {
            try
            {
                decimal officeVersion = OfficeStatus.GetOfficeVersion();

                // Values are written only for version 12 or later; for older versions the method
                // returns without touching the registry.
                if (officeVersion >= 12)
                {
                    // CreateSubKey opens the key, or creates it, for writing. A null result ends
                    // the method without writing any value.
                    using (RegistryKey officeAddInRegistryEntry = Registry.CurrentUser.CreateSubKey(string.Format(@"Software\Microsoft\Office\{0}\Addins\{1}", this._officeApplicationType, this._ribbonName)))
                    {
                        if (officeAddInRegistryEntry == null)
                            return;
                        officeAddInRegistryEntry.SetValue("FriendlyName", this._ribbonName, RegistryValueKind.String);
                        // The manifest path is the application folder plus the ribbon name,
                        // followed by ".vsto|vstolocal".
                        officeAddInRegistryEntry.SetValue("Manifest", string.Concat(Path.Combine(WmRegistryLocalMachine.ApplicationPath, this._ribbonName), ".vsto|vstolocal"), RegistryValueKind.String);
                        officeAddInRegistryEntry.SetValue("Description", string.Format("{0} - {1} add-in created with Visual Studio Tools for Officel", this._ribbonName, this._officeApplicationType), RegistryValueKind.String);
                        // Writes the same value 3 that IsAutoLoadBehaiorSet requires, so a later
                        // check passes.
                        officeAddInRegistryEntry.SetValue("LoadBehavior", 3, RegistryValueKind.DWord);
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// AreRibbonsAutoEnabled function determine whether the ribbons are enabled for COM add-in
        /// </summary>
        /// <returns>Where ribbons are auto enabled.</returns>
        public static bool AreRibbonsAutoEnabled()
        {
            try
            {
                // Defaults to true when the value is absent, so ribbons count as auto-enabled
                // unless the value is explicitly set to false.
                return RegistryHelper.GetBoolSafely(@"HKEY_CURRENT_USER\SOFTWARE\SelvarenEngagement30\WM", "AutoEnableEngagementRibbon", true);
            }
            catch (Exception exception)
            {
                throw;
            }
        }
    }
}
