/*
 * Restores the Knowledge Coach Word template in the user's roaming Microsoft\Templates folder from
 * the application's Utilities copy when the two fail validation. Returns true when Knowledge Coach
 * isn't installed or the files match. Returns false whenever a repair was attempted, whether or
 * not the copy succeeded.
 */
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.AppChecker.PluginValidators
{
    public class KnowledgeCoachDotPluginValidator : IValidator
    {
        public bool ValidateAndRepair()
        {
            if (!KnowledgeCoachStatus.IsKnowledgeCoachInstalled())
                return true;

            string source = Path.Combine(Common.WmRegistryLocalMachine.ApplicationPath, @"Utilities\Galdalin.KnowledgeCoach.dot");
            string destination = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates\Galdalin.KnowledgeCoach.dot");

            if (!FileValidation.IsValid(source, destination))
            {
                ErrorLogging.AppendLog("Knowledge Coach DOT plugin missing/corrupt.", Issue.Detected);
                Repair(source, destination);
                return false;
            }

            return true;
        }

        public void Repair(string source, string destination)
        {
            try
            {
                // Copies with File.Copy, overwriting any existing file, instead of going through
                // the elevated layer. The target lies under the user's ApplicationData folder.
                // Errors are logged rather than thrown.
                File.Copy(source, destination, true);
                ErrorLogging.AppendLog("Restored KnowledgeCoach.dot", Issue.Resolved);
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog("Failed to restore KnowledgeCoach.dot ERROR: " + ex.Message, Issue.Detected);
            }
        }
    }
}
