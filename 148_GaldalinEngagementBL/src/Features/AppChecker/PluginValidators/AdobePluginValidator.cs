/*
 * Compares the Acrobat plugin, and for 64-bit Acrobat also its broker executable, with the copies
 * in the application's Utilities folder, and copies them back when they don't match.
 * ValidateAndRepair returns true when a repair was attempted, not when all is well. Because Repair
 * logs failures instead of throwing, a failed copy still counts as a needed repair. When Acrobat
 * isn't installed, nothing is checked and false is returned.
 */
using Galdalin.CommonLibrary.Adobe;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.BL.Features.ElevationService;
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.AppChecker.PluginValidators
{
    public class AdobePluginValidator : IValidator
    {
        public bool ValidateAndRepair()
        {
            bool repairNeeded = false;

            if (AdobeStatus.IsAcrobatInstalled())
            {
                //C:\Program Files\Adobe\Acrobat DC\Acrobat\plug_ins\GaldalinEngagement\GaldalinEngagementX64.api
                string acrobatPluginFilePath = AdobeStatus.GetAcrobatPluginFilePath();
                // A plugin folder path containing " (x86)" is treated as 32-bit and gives an empty
                // suffix, so the file is GaldalinEngagementX.api. Any other path gives "64", so
                // the file is GaldalinEngagementX64.api and the broker is checked as well.
                string is64botVersion = !acrobatPluginFilePath.Contains(" (x86)") ? "64" : "";

                string destination = Path.Combine(acrobatPluginFilePath, $"GaldalinEngagementX{is64botVersion}.api");
                string source = Path.Combine(Common.WmRegistryLocalMachine.ApplicationPath, $"Utilities\\GaldalinEngagementX{is64botVersion}.api");

                if (!FileValidation.IsValid(source, destination))
                {
                    repairNeeded = true;
                    ErrorLogging.AppendLog("Adobe Acrobat plugin missing/corrupt.", Issue.Detected);
                    Repair(source, destination);
                }

                // The broker check runs only for the 64-bit suffix, and it runs whether or not the
                // plugin above was repaired. Its destination is the pi_brokers folder inside the
                // plugin folder.
                if (!string.IsNullOrEmpty(is64botVersion))
                {
                    // Also, the 64 bit version uses a broker exe
                    //C:\Program Files\Adobe\Acrobat DC\Acrobat\plug_ins\pi_brokers
                    source = Path.Combine(Common.WmRegistryLocalMachine.ApplicationPath, $"Utilities\\GaldalinEngagementXBroker{is64botVersion}.exe");
                    destination = Path.Combine(acrobatPluginFilePath, $"pi_brokers\\GaldalinEngagementXBroker{is64botVersion}.exe");

                    if (!FileValidation.IsValid(source, destination))
                    {
                        repairNeeded = true;
                        ErrorLogging.AppendLog("Adobe Acrobat broker missing/corrupt.", Issue.Detected);
                        Repair(source, destination);
                    }
                }
            }

            return repairNeeded;
        }

        private void Repair(string source, string destination)
        {
            // The copy goes through ElevatedFileAccessLayer, overwriting the destination, and the
            // layer is disposed after each call. Exceptions are logged as still detected rather
            // than rethrown.
            using (ElevatedFileAccessLayer fileAccessLayer = new ElevatedFileAccessLayer())
            {
                try
                {
                    fileAccessLayer.FileCopy(source, destination, true);
                    ErrorLogging.AppendLog("Restored Adobe plugin.", Issue.Resolved);
                }
                catch (Exception ex)
                {
                    ErrorLogging.AppendLog("Failed to restore Adobe plugin ERROR: " + ex.Message, Issue.Detected);
                }
            }
        }
    }
}
