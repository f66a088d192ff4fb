using System;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Office;
using Galdalin.Engagement.BL.Features.AppChecker.Enums;

namespace Galdalin.Engagement.BL.Features.AppChecker.OtherValidators
{
    /// <summary>
    /// Finds more than one excel??.xlb toolbar file in the roaming Excel folder and deletes all but
    /// one once Excel is closed.
    /// </summary>
    public class ExcelXlbValidator : IValidator
    {
        public bool ValidateAndRepair()
        {
            var excelAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Excel");

            if (!MultipleExcelXlbsExist(excelAppDataPath))
            {
                return true;
            }

            ErrorLogging.AppendLog("Duplicate excelXX.xlb files detected.",Issue.Detected);

            //There should only every be one excelXX.xlb file. An extra excelXX.xlb file will prevent the user from opening excel workbooks that exist in different folders that share the same name.
            //Excel appears hung if this happens. To resolve the issue the extra excelXX.xlb file must be deleted. Excel can't be running to open release the excelXX.xlb file.
            if (!AppChecker.WaitForOfficeToBeClosed(OfficeStatus.IsExcelRunningForCurrentUser))
            {
                 ErrorLogging.AppendLog("Failed to delete old excelXX.xlb files, Excel is still running",Issue.Detected);
                 // The duplicates are left in place, so the check will find them again on the next
                 // run.
                 return false;
            }
     
            Repair(excelAppDataPath);
            // Returns false after repairing too, because false here means an issue was detected,
            // not that the repair failed.
            return false;
        }

        public static bool MultipleExcelXlbsExist(string excelAppDataPath)
        {
            try
            {
                var directoryInfo = new DirectoryInfo(excelAppDataPath);

                // Each ? matches one character, so excel15.xlb and excel16.xlb both match; a
                // single file passes.
                return directoryInfo.GetFiles("excel??.xlb").Length > 1;
            }
            catch (Exception)
            {
                // An unreadable or missing folder counts as no duplicates, so nothing is deleted.
                return false;
            }
        }

        private void Repair(string excelAppDataPath)
        {
            //this shouldn't really be needed at this point since only triggered if Excel is not running, but leaving this just in case.
            try
            {
                // With excel14.xlb, excel15.xlb and excel16.xlb, the descending sort keeps
                // excel16.xlb and deletes the other two.
                var di = new DirectoryInfo(excelAppDataPath);
                //sort by file name descending in case there's more than 2 xlb file. Deleting all except the first one.
                di.GetFiles("excel??.xlb").OrderByDescending(fi=> fi.Name).Skip(1).ToList().ForEach(delegate (FileInfo fi)
                    {
                        // If a delete throws, the files after it in the list are not attempted.
                        fi.Delete();
                        ErrorLogging.AppendLog("Deleted " + fi.Name,Issue.Resolved);
                });
            }
            catch (Exception ex)
            {
                ErrorLogging.AppendLog("Failed to delete old excelXX.xlb files ERROR: " + ex.Message,Issue.Detected);
            }
        }
    }
}
