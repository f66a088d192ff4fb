/*
 * Runs the same check-and-restore for the TorreZa Word template in the user's roaming
 * Microsoft\Templates folder, copying it from the Utilities folder. Unlike the Knowledge Coach
 * validator, it checks for no installation first. Returns false whenever a repair was attempted,
 * even one whose copy failed, and true otherwise.
 */
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.AppChecker.PluginValidators
{
    public class TorreZaDotPluginValidator : IValidator
    {
        public bool ValidateAndRepair()
        {
            string source = Path.Combine(Common.WmRegistryLocalMachine.ApplicationPath, @"Utilities\Galdalin.TorreZa.dot");
            string destination = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates\Galdalin.TorreZa.dot");

            if (!FileValidation.IsValid(source, destination))
            {
                ErrorLogging.AppendLog("TorreZa DOT plugin missing/corrupt.", Issue.Detected);
                Repair(source, destination);
                return false;
            }

            return true;
        }

        public void Repair(string source, string destination)
        {
            try
            {
                // Overwrites any existing template directly with File.Copy. A failure is only
                // logged, so the caller still sees false.
                File.Copy(source, destination, true);
                ErrorLogging.AppendLog("Restored TorreZa.dot", Issue.Resolved);
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog("Failed to restore TorreZa.dot ERROR: " + ex.Message, Issue.Detected);
            }
        }
    }
}
