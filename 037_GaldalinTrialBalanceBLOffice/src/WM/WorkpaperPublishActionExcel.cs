/*
 * Turns an open Excel workpaper into its published form. SavePubishedWorkpaperExcel first writes a
 * publisher log into a folder built from the user's document path and the binder GUID. It then
 * unprotects the workbook and removes hidden sheets. Next, PublishExcel replaces every worksheet's
 * formulas with their current values. Finally, custom document properties other than the version
 * are stripped. Events and screen updating stay off for the whole sequence, and the method returns
 * true once every step completes; failures propagate as exceptions.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using System;
using System.IO;

namespace Galdalin.TrialBalance.BL.Office.WM
{
    public class WorkpaperPublishActionExcel
    {
        /// <summary>
        /// Appended to the workpaper GUID to name the log target, giving "&lt;workpaper
        /// guid&gt;.xls" inside the binder's folder.
        /// </summary>
        public const string ExcelBinaryExtension = ".xls";

        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        private static void PublishExcel(ICommandContextExcel commandContext)
        {
            var workbook = commandContext.Workbook;
            var excel = commandContext.ExcelApp;

            using (new ScopeExcelEnableEvents(excel, false))
            using (new ScopeExcelScreenUpdating(excel, false))
            {
                // Remember current worksheet so it can be re-activated after the copy/paste on each sheet.
                int activeSheetIndex = workbook.ActiveSheet.Index;
                // Each sheet is activated before selecting because Select acts on the active
                // sheet. Pasting values over the copied range replaces formulas with their
                // results. Setting CutCopyMode to 0 clears copy mode before the next sheet.
                foreach (_Worksheet sheet in workbook.Worksheets)
                {
                    sheet.Activate();
                    sheet.Cells.Select();
                    Range sourceRange = (Range)excel.Selection;
                    sourceRange.Copy();
                    sourceRange.PasteSpecial(XlPasteType.xlPasteValues);
                    excel.Application.CutCopyMode = 0;
                }
                // The index was captured before the loop, so the user ends on the sheet that was
                // active before publishing.
                workbook.Sheets[activeSheetIndex].Activate();
            }
        }

        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        private static void RemoveFilter(_Worksheet worksheet)
        {
            try
            {
                if (worksheet.AutoFilterMode)
                {
                    worksheet.AutoFilter.ShowAllData();
                }
                if (worksheet.FilterMode)
                {
                    worksheet.ShowAllData();
                }
            }
            catch (Exception)
            {
            }
        }

        [AspectCallTracing(AspectUsageLevel.AppDiagnostics)]
        public static bool SavePubishedWorkpaperExcel(ICommandContextExcel commandContext)
        {
            var excel = commandContext.ExcelApp;

            using (new ScopeExcelEnableEvents(excel, false))
            using (new ScopeExcelScreenUpdating(excel, false))
            {
                // Create LOG file
                BinderGuid binderGuid = (BinderGuid)ExcelGlobalFunctions.GetBinderGuid(excel.ActiveWorkbook);
                // The log folder is DocPath combined with the binder GUID as text, so workpapers
                // of one binder share a folder.
                string logFileDirectory = Path.Combine(CurrentUserEntity.DocPath, (string)(EntityGuid)binderGuid);
                WorkpaperPublisherLog.WriteLogFile(Path.Combine(logFileDirectory, (string)(EntityGuid)commandContext.WorkpaperGuid + ExcelBinaryExtension),
                    logFileDirectory, excel.UserName);

                // Un-Protect current workbook
                ExcelGlobalFunctions.UnProtectWB(excel.ActiveWorkbook);

                // Delete any hidden sheets
                ExcelGlobalFunctions.RemoveHiddenSheets(excel.ActiveWorkbook);

                // Publish file
                PublishExcel(commandContext);

                // This runs after the values are pasted, on the already-flattened workbook.
                InteropCDPHelper.RemoveAllCustomPropertiesExceptVersion(excel.ActiveWorkbook);

                // This is called while events and screen updating are still switched off by the
                // enclosing scopes.
                GlobalFunctions.CallDoEvents();

                return true;
            }
        }
    }
}
