using System;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.Common;

namespace Galdalin.Engagement.BL.Features.AppChecker.OtherValidators
{
    /// <summary>
    /// Makes sure Excel and Word trust the workpaper share on the SQL machine, but only on Citrix
    /// servers.
    /// </summary>
    public class TerminalServicesValidator : IValidator
    {
        public bool ValidateAndRepair()
        {
            var validLocations = true;

            if (!WmRegistryLocalMachine.IsCitrixServer)
            {
                // Machines that are not Citrix servers always pass this check.
                return true;
            }

            // The trailing backslash is part of the expected value, because the check below
            // compares Path with plain string equality.
            var pathToTrust = @"\\" + WmRegistryLocalMachine.SqlMachineName + @"\Workpapers\";

            if (!ValidateTrustedLocations(OfficeApplicationType.Excel, pathToTrust))
            {
                validLocations = false;
                ErrorLogging.AppendLog("Trusted locations not set for Excel.",Issue.Detected);
                // Each application is checked and repaired independently, so a failure on Excel
                // still lets Word be repaired.
                RepairTrustedLocations(OfficeApplicationType.Excel,pathToTrust);
            }

            if (!ValidateTrustedLocations(OfficeApplicationType.Word, pathToTrust))
            {
                validLocations = false;
                ErrorLogging.AppendLog("Trusted locations not set for Word.",Issue.Detected);
                RepairTrustedLocations(OfficeApplicationType.Word,pathToTrust);
            }

            // Returns false if either application needed repair, even when the repair succeeded.
            return validLocations;
        }

        /// <summary>
        /// All four values have to hold: network locations and subfolders allowed on the parent
        /// key, and the GaldalinEngTrust entry allows subfolders with exactly the expected path.
        /// </summary>
        private bool ValidateTrustedLocations(OfficeApplicationType officeApplicationType, string pathToTrust)
        {
            var officeVersion = OfficeStatus.GetOfficeVersion();

            // A missing key or value reads as false, so a fresh profile fails validation and gets
            // repaired.
            var allowNetworkLocations = RegistryHelper.GetBoolSafely(
                $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations", "AllowNetworkLocations", false);

            var allowSubFolders = RegistryHelper.GetBoolSafely(
                $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations", "AllowSubfolders", false);

            var allowSubFoldersOnTrustedPath = RegistryHelper.GetBoolSafely(
                $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations\\{@"GaldalinEngTrust"}", "AllowSubfolders", false);

            var path = RegistryHelper.GetStringSafelyTheRightWay(
                $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations\\{@"GaldalinEngTrust"}", "Path", string.Empty);
            // The comparison is case-sensitive and ordinal, so a path differing only in case or in
            // the trailing backslash is rewritten.
            var trustedPathMatches = allowSubFoldersOnTrustedPath && path == pathToTrust;

            return allowNetworkLocations && allowSubFolders && trustedPathMatches;
        }

        private void RepairTrustedLocations(OfficeApplicationType officeApplicationType, string pathToTrust)
        {
            //Registry Keys for trusted locations need to be created in the User/{SID}/Software hive to work with terminal services.
            //The current user hive will start pointing at this key when the working user logs in and will read these keys and write any missing keys.
            //The service account doesn't write the trusted keys because the keys don't work as a service account and the whole point of this is for non service account reads.
            //We could trigger the group policy refresh after a service account writes keys, but we believe it's possible the group policy refresh could include too late to the profile command during logon. 
            //Therefore the application is expected to handle this encase it actually happens.
            //This will only be seen in production if the application starting the competition does not match the account that runs a galdalin engagement.
            var officeVersion = OfficeStatus.GetOfficeVersion();

            try
            {
                // Registry.SetValue creates any missing keys along the path, so a user with no
                // Trusted Locations key still gets the full structure.
                Registry.SetValue(
                    $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations",
                    "AllowNetworkLocations", 1,RegistryValueKind.DWord);

                Registry.SetValue(
                    $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations",
                    "AllowSubfolders", 1,RegistryValueKind.DWord);

                Registry.SetValue(
                    $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations\\GaldalinEngTrust",
                    "AllowSubfolders", 1,RegistryValueKind.DWord);

                // The Date value is written but never read by the validation above.
                Registry.SetValue(
                    $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations\\GaldalinEngTrust",
                    "Date", DateTime.UtcNow,RegistryValueKind.String);

                Registry.SetValue(
                    $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations\\GaldalinEngTrust",
                    "Description", @"Trust Engagement Terminal Server workpaper path location",RegistryValueKind.String);

                // Path is written last, so if an earlier write throws, the stored path does not
                // match and validation fails again next run.
                Registry.SetValue(
                    $"HKEY_CURRENT_USER\\Software\\Microsoft\\Office\\{officeVersion}\\{officeApplicationType}\\Security\\Trusted Locations\\GaldalinEngTrust",
                    "Path", pathToTrust,RegistryValueKind.String);

                ErrorLogging.AppendLog($"Set trusted locations for {officeApplicationType}.", Issue.Resolved);
            }
            catch (Exception ex)
            {
                // A partial write is not undone; the next validation finds the mismatch and
                // repairs again.
                ErrorLogging.AppendLog($"Failed to set trusted locations for {officeApplicationType} ERROR: {ex.Message}",Issue.Detected);
            }
        }
    }
}
