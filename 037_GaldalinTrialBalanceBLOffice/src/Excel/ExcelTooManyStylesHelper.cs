/*
 * Runs style clean-up on the command context's workbook through ExcelUtility and maps the
 * resulting TMSStatus onto TooManyStylesStatus. SetWPInfo must come first; it is told whether the
 * workpaper has a reviewer and whether the workbook is closing. Exceptions are rethrown unchanged.
 */
using System;
using System.Windows.Forms;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Windows;
using Galdalin.TrialBalance.OfficeUtility;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    public static class ExcelTooManyStylesHelper
    {
        /// <summary>
        /// TooMuchStyles_NotCleaned has the same value as ReturnWp, so a switch over this enum
        /// cannot carry case labels for both.
        /// </summary>
        public enum TooManyStylesStatus
        {
            Success,
            Error,
            ReturnWp,
            SignoffReduceStylesCancel,
            ReduceStyles,
            // Alias by which 085's save handler names a failed clean-up (too many styles left; back to the workpaper).
            TooMuchStyles_NotCleaned = ReturnWp
        }

        public static TooManyStylesStatus CleanUpOpenExcelWorkbook(ICommandContextExcel commandContext, bool isClosing)
        {
            try
            {
                var excel = new ExcelUtility();
                // A non-empty Reviewer string counts as having a reviewer.
                excel.SetWPInfo(!string.IsNullOrEmpty(commandContext.Workpaper.Reviewer), isClosing);
                switch(excel.CleanUpStyles(commandContext.Workbook.Name))
                {
                    case TMSStatus.FAIL:
                        return TooManyStylesStatus.ReturnWp;
                    case TMSStatus.CANCEL:
                        return TooManyStylesStatus.SignoffReduceStylesCancel;
                    case TMSStatus.SUCCESS:
                        return TooManyStylesStatus.Success;
                    // ALREADYOK maps to ReduceStyles, not to Success.
                    case TMSStatus.ALREADYOK:
                        return TooManyStylesStatus.ReduceStyles;
                }
                // Any TMSStatus value not listed above is treated as Success.
                return TooManyStylesStatus.Success;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
