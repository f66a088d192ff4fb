using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Helpers;
using System;
using System.Reflection;
using TBExceptionHandler;

namespace Galdalin.TrialBalance.BL.Office.Helpers
{
    /// <summary>
    /// Encapsulates Enhanced Report functions
    /// </summary>
    public static class EnhancedReportHelper
    {
        #region Fields

        /// <summary>
        /// Shared by every caller in the process; holds only the engine created most recently by
        /// CreateEnhancedReportEngineObject and stays null until then.
        /// </summary>
        private static Object enhancedReportEngineObject = null;

        #endregion

        #region Properties

        /// <summary>
        /// The workpaper .Net object associated with the current workpaper
        /// </summary>
        public static Object EnhancedReportEngineObject
        {
            get
            {
                return enhancedReportEngineObject;
            }
            private set
            {
                enhancedReportEngineObject = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns true to indicate that this is an enhanced report
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        [ExceptionHandling]
        public static bool IsEnhancedReport(_Workbook workbook)
        {
            bool isEnhancedReport = false;
            // The initial value is only a placeholder for the ref argument; the result depends
            // solely on whether the property is found, not on its content.
            Object outValue = String.Empty;

            // A workbook counts as enhanced when the "EnhancedReport" custom document property
            // exists, whatever value it holds.
            if (InteropCDPHelper.GetCDP(workbook, "EnhancedReport", ref outValue))
            {
                isEnhancedReport = true;
            }

            return isEnhancedReport;
        }

        /// <summary>
        /// Returns true if this is an enhanced TB or JE report
        /// </summary>
        /// <param name="workbook"></param>
        /// <returns></returns>
        [ExceptionHandling]
        public static bool IsEnhancedTBReportOrJEReport(_Workbook workbook)
        {
            bool isEnhancedReport = false;

            if (IsEnhancedReport(workbook))
            {
                // The workpaper type is worked out from the workbook's full name, so this check
                // depends on how the file is named or located.
                WorkpaperType workpaperType = WorkpaperTypeHelper.GetWorkpaperType(ExcelWorkbook.GetFullName(workbook));
                if (workpaperType == WorkpaperType.Trial_Balance || workpaperType == WorkpaperType.Reversing_and_Recurring_Journals)
                {
                    isEnhancedReport = true;
                }
            }
            return isEnhancedReport;
        }

        /// <summary>
        /// Returns True if the passed cell or the current cell is locked in an enhanced report that supports locking else returns False
        /// </summary>
        /// <param name="commandContext"></param>
        /// <param name="cell"></param>
        /// <returns></returns>
        [ExceptionHandling]
        public static bool IsLockedCellInEnhancedReport(ICommandContextExcel commandContext, Range cell = null)
        {
            bool isLockedCellInEnhancedReport;

            // Only if enhanced reports support locking
            if (cell == null)
            {
                // With no cell passed, the active cell of the running Excel instance is tested
                // instead.
                isLockedCellInEnhancedReport = ExcelGlobalFunctions.IsActiveCellLocked(commandContext.ExcelApp);
            }
            else
            {
                isLockedCellInEnhancedReport = ExcelGlobalFunctions.IsCellLocked(cell);
            }

            // A lock counts only in an enhanced report that is also an LS report; in any other
            // workbook the result is false even when the cell itself is locked.
            isLockedCellInEnhancedReport = commandContext.IsEnhancedReport && commandContext.Workpaper.IsLSReport && isLockedCellInEnhancedReport;

            return isLockedCellInEnhancedReport;
        }

        /// <summary>
        /// Creates Enhanced Report Engine Object for supporting the functions we invoke routinely
        /// </summary>
        [ExceptionHandling]
        public static void CreateEnhancedReportEngineObject(ICommandContextExcel commandContext)
        {
            // Nothing is created for ordinary workpapers, and the static engine object keeps
            // whatever value it held before.
            if (commandContext.IsEnhancedReport == true)
            {
                // The engine is late-bound through its COM ProgID, so its members can only be
                // reached by reflection below.
                EnhancedReportEngineObject = Activator.CreateInstance(ProgIdHelper.GetTypeFromProgID("Galdalin.TrialBalance.Reports.Engine.Excel.COM.ThisWorkBookBL"));
                if (EnhancedReportEngineObject != null)
                {
                    Object[] myArgs = new Object[2];
                    myArgs[0] = commandContext.ExcelApp;
                    myArgs[1] = commandContext.WorkpaperFullPath;
                    // Load must run before Startup; it hands the engine the Excel application and
                    // the workpaper path in that order, and both calls fail at runtime if the
                    // engine's members or signatures differ.
                    EnhancedReportEngineObject.GetType().InvokeMember("Load", BindingFlags.InvokeMethod, null, EnhancedReportEngineObject, myArgs);
                    EnhancedReportEngineObject.GetType().InvokeMember("Startup", BindingFlags.InvokeMethod, null, EnhancedReportEngineObject, null);
                }
            }
        }
    }
}
