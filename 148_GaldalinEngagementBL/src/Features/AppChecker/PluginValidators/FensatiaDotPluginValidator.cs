using Galdalin.CommonLibrary.Office;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.Common;
using System;
using System.IO;

namespace Galdalin.Engagement.BL.Features.AppChecker.PluginValidators
{
    /// <summary>
    /// Validator class for WM Word Templates plugin.
    /// </summary>
    public class FensatiaDotPluginValidator : IValidator
    {
        /// <summary>
        /// The ValidateAndRepair is to validate and repair the WM Word Templates plugin.
        /// </summary>
        /// <returns>If operation success it returns true esle returns false.</returns>
        public bool ValidateAndRepair()
        {
            try
            {
                string fileInAppData = Path.Combine(WmRegistryLocalMachine.ApplicationPath, @"Utilities\fensatia.dot");
                string destinationFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Word\Startup\fensatia.dot");

                // The Word startup folder copy is compared with the one shipped under Utilities;
                // Word loads templates in that folder automatically.
                if (FileValidation.IsValid(fileInAppData, destinationFile))
                    return true;

                ErrorLogging.AppendLog("fensaTia DOT plugin missing/corrupt.", Issue.Detected);

                // The template cannot be overwritten while Word has it loaded, so the copy only
                // goes ahead once Word is closed.
                if (!AppChecker.WaitForOfficeToBeClosed(OfficeStatus.IsWinWordRunningForCurrentUser))
                {
                    ErrorLogging.AppendLog("Failed to restore fensaTia.dot, Word is still running", Issue.Detected);
                    return false;
                }

                Repair(fileInAppData, destinationFile);
                // Returns false after a repair attempt, even a successful one, because false here
                // means a problem was detected.
                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The Repair is to copy the WM Word Templates plugin.
        /// </summary>
        /// <param name="source">Source the file from destination.</param>
        /// <param name="destination">Destintion the file to source.</param>
        private void Repair(string source, string destination)
        {
            try
            {
                // Overwrites any existing copy. A copy failure is logged and not rethrown, so the
                // caller still only sees false.
                File.Copy(source, destination, true);
                ErrorLogging.AppendLog("Restored fensaTia.dot", Issue.Resolved);
            }
            catch (Exception exception)
            {
                ErrorLogging.AppendLog(String.Concat("Failed to restore fensaTia.dot ERROR: ", exception.Message), Issue.Detected);
                return;
            }
        }
    }
}
