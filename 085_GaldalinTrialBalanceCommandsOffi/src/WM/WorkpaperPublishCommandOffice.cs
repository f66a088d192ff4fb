/*
 * Publishes the active workpaper from Word or Excel. The Word overload returns false for a
 * non-workpaper document; the Excel overload validates, then saves, and returns the save result.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.WM;

namespace Galdalin.TrialBalance.Commands.Office.WM
{
    public static class WorkpaperPublishCommandOffice
    {
        /// <summary>
        /// Xuất bản giấy tờ.
        /// </summary>
        public static bool Invoke(ICommandContextWord commandContext)
        {
            // Nothing is saved here, so callers can tell from false that no publish happened.
            if (commandContext.IsWorkpaper == false)
                return false;

            WorkpaperPublishActionWord.SavePublishedWorkpaperWord(commandContext);
            return true;
        }

        /// <summary>
        /// Thực thi xuất bản giấy tờ
        /// </summary>
        public static bool Invoke(ICommandContextExcel commandContext)
        {
            var app = commandContext.ExcelApp;
            bool publishSued;
            // Display alerts are set on only around validation and saving, and the using block
            // ends that scope even if either call throws.
            using (var change = new Galdalin.CommonLibrary.Office.Excel.ScopeExcelDisplayAlerts(app, true))
            {
                WorkpaperPublishValidatorExcel.ValidateCommand(commandContext);
                publishSued = WorkpaperPublishActionExcel.SavePubishedWorkpaperExcel(commandContext);
            }

            return publishSued;
        }
    }
}
