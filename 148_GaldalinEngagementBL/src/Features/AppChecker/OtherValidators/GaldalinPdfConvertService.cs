/*
 * Ensures the process named by ProcessName is running, launching GaldalinPdfConvertService.exe
 * from the application path when it is not. A false result means a repair was attempted, whether
 * or not the launch worked; launch failures are logged, not thrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using Galdalin.CommonLibrary.Diagnostics;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;
using Galdalin.Engagement.Common;

namespace Galdalin.Engagement.BL.Features.AppChecker.OtherValidators
{
    public class GaldalinPdfConvertService : IValidator
    {
        private const string ProcessName = "GaldalinPdfConvertService";
        public bool ValidateAndRepair()
        {
            if (!new Process().IsProcessRunning(ProcessName))
            {
                Repair();
                return false;
            }
            return true;
        }

        public void Repair()
        {
            try
            { 
                // When the executable is missing, nothing is started and nothing is logged.
                if(File.Exists(Path.Combine(WmRegistryLocalMachine.ApplicationPath,"GaldalinPdfConvertService.exe")))
                    Process.Start(Path.Combine(WmRegistryLocalMachine.ApplicationPath,"GaldalinPdfConvertService.exe"));
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog($"GaldalinPdfConvertService could not be restarted ERROR: {ex.Message}",Issue.Detected);
            }
        }
    }
}
