/*
 * Static helpers that work on open Excel workbooks through the interop API. They find binder and
 * workpaper identifiers in a workbook's full path, protect and unprotect sheets, bring a
 * workbook's window to the front, read cell and menu state, and set printers and workbook options.
 * A workbook counts as a workpaper whenever a workpaper GUID can be read from its path, and
 * several helpers (counting, lookup, closing a form) build on that test. Most methods take the
 * application or workbook as an argument and keep no state between calls.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Excel;
using Galdalin.TrialBalance.BL.Office.Excel;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// Excel global functions used across business objects.
    /// </summary>
    public static class ExcelGlobalFunctions
    {
        /// <summary>
        /// Passes the active workbook to the workbook overload, so with no workbook open the result
        /// depends on that overload's null check and is an empty string.
        /// </summary>
        public static string GetBinderGuid(_Application excelApp)
        {
            if (excelApp == null)
                return String.Empty;

            return GetBinderGuid(excelApp.ActiveWorkbook);
        }

        public static string GetWorkpaperGuid(_Application excelApp)
        {
            if (excelApp == null)
                return String.Empty;

            return GetWorkpaperGuid(excelApp.ActiveWorkbook);
        }

        /// <summary>
        /// Reads the binder GUID from the workbook's full path, so the result depends on where the
        /// file is saved, not on anything stored inside it.
        /// </summary>
        public static string GetBinderGuid(_Workbook wb)
        {
            if (wb == null)
                return String.Empty;

            return GlobalFunctions.GetBinderGuidFromPath(ExcelWorkbook.GetFullName(wb));
        }

        public static string GetWorkpaperGuid(_Workbook wb)
        {
            if (wb == null)
                return String.Empty;

            return GlobalFunctions.GetWpGuidFromPath(ExcelWorkbook.GetFullName(wb));
        }

        public static bool IsWorkpaper(_Workbook wb)
        {
            // A workbook is a workpaper when a workpaper GUID can be read from its full path; a
            // null workbook or an empty GUID gives false.
            return wb != null && !string.IsNullOrEmpty(GlobalFunctions.GetWpGuidFromPath(ExcelWorkbook.GetFullName(wb)));
        }

        public static void ProtectWB(_Workbook workbook)
        {
            // Each sheet is protected with the same password that UnProtectWB later uses, so the
            // two methods must keep the same literal to stay paired.
            foreach (_Worksheet sheet in workbook.Worksheets)
            {
                // Set before Protect on every sheet, so the outlining setting is in place when the
                // sheet becomes protected.
                sheet.EnableOutlining = true;
                sheet.Protect("NoSystem", Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                              Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);

            }
            // Protects the workbook with the same password, leaving the other protection options
            // at their defaults.
            workbook.Protect("NoSystem", Type.Missing, Type.Missing);
        }

        public static object UnProtectWB(_Workbook workbook)
        {
            foreach (_Worksheet sheet in workbook.Worksheets)
                sheet.Unprotect("NoSystem");

            // The workbook is unprotected only when its structure is protected; sheets are always
            // unprotected. The return value is always null.
            if (workbook.ProtectStructure)
                workbook.Unprotect("NoSystem");
            return null;
        }

        public static bool IsFirstVisibleSheet(_Workbook workbook, _Worksheet sheet)
        {
            if (workbook == null || sheet == null)
                return false;

            // Yields one bool per visible sheet (whether its index matches), and FirstOrDefault
            // takes the first, so the result is true only when the given sheet is the first
            // visible one, and false when no sheet is visible.
            return ((from Worksheet oSheet in workbook.Worksheets
                     where oSheet.Visible == XlSheetVisibility.xlSheetVisible
                     select oSheet.Index == sheet.Index)).FirstOrDefault();
        }

        public static int CountOpenExcelWorkpapers(_Application excelApp)
        {
            // Counts open workbooks with a workpaper GUID in their path; CloseFormIfExist relies
            // on a count of exactly 1.
            return excelApp.Workbooks.Cast<_Workbook>().Count(wb => !string.IsNullOrEmpty(ExcelGlobalFunctions.GetWorkpaperGuid(wb)));
        }

        public static void RemoveHiddenSheets(_Workbook wb)
        {
            var app = wb.Application;

            var displayAlerts = app.DisplayAlerts;
            // Alerts are switched off so that Excel does not ask for confirmation on each Delete.
            app.DisplayAlerts = false;

            try
            {
                foreach (_Worksheet sheet in wb.Worksheets)
                {
                    //if the worksheet is hidden, don't save it
                    if (sheet.Visible == XlSheetVisibility.xlSheetHidden)
                    {
                        // Only sheets in the xlSheetHidden state are deleted; very hidden sheets
                        // are kept.
                        sheet.Delete();
                    }
                }
            }
            finally
            {
                // This runs even if a Delete throws, so DisplayAlerts is always restored.
                app.DisplayAlerts = displayAlerts;
            }
        }

        public static _Workbook GetWorkbookByGuids(_Application excelApp, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            // The workpaper GUID must appear in the file name and the binder GUID anywhere in the
            // full path, both ignoring case; null is returned when no open workbook matches.
            return excelApp.Workbooks
                .OfType<_Workbook>()
                .FirstOrDefault(wb => wb.Name.IndexOf(workpaperGuid, StringComparison.OrdinalIgnoreCase) >= 0 &&
                                      wb.FullName.IndexOf(binderGuid, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        public static void BringWorkbookToTop(this ICommandContextExcel commandContext)
        {
            // Activation and the menu refresh happen only when another workbook is active, and
            // both run inside the ScopeExcelEnableEvents scope, which is disposed afterwards.
            if (commandContext.ExcelApp.ActiveWorkbook != commandContext.Workbook)
            {
                using (var scopeExcelEnableEvents = new ScopeExcelEnableEvents(commandContext.ExcelApp))
                {
                    commandContext.Workbook.Activate();
                    ExcelCommandBarHelper.RefreshMenusAndToolbars(commandContext);
                }
            }

            BringToTop(commandContext.ExcelApp);

            // The workbook's first window is restored after the application window has been
            // brought forward, so a minimized workbook does not stay hidden inside a visible
            // Excel.
            if (commandContext.Workbook.Windows[1].WindowState == XlWindowState.xlMinimized)
                commandContext.Workbook.Windows[1].WindowState = XlWindowState.xlNormal;
        }

        public static void BringToTop(_Application excelApp)
        {
            // The application is made visible and un-minimized before the foreground call, because
            // a hidden or minimized window cannot usefully be brought to the front.
            if (!excelApp.Visible)
                excelApp.Visible = true;

            if (excelApp.WindowState == XlWindowState.xlMinimized)
                excelApp.WindowState = XlWindowState.xlNormal;

            GlobalFunctions.ForceForegroundWindow(excelApp.Hwnd);
        }

        public static bool IsActiveCellLocked(_Application excelApp)
        {
            return IsCellLocked(excelApp == null ? null : excelApp.ActiveCell);
        }

        public static bool IsCellLocked(Range cell)
        {
            // Null checks on the cell and on its Locked value come first, so a missing active cell
            // gives false rather than an exception.
            return cell != null && cell.Locked != null && cell.Locked;
        }

        public static bool IsTBEditModeOn(_Application excelApp)
        {
            // Reads the Checked state of the TB edit mode item under the Engagement menu of the
            // worksheet menu bar, looked up by localized captions.
            return Convert.ToBoolean(((Microsoft.Office.Interop.Excel.MenuItem)excelApp.MenuBars[XlSheetType.xlWorksheet].Menus[Localizer.MenuItem.Engagement].
                                     MenuItems[Localizer.MenuItem.TbEditMode]).Checked);
        }

        public static string GetCellValueAsString(_Worksheet worksheet, int row, int column)
        {
            try
            {
                // Any exception while reading the cell yields an empty string, so HasMetaData
                // treats an unreadable cell as empty.
                return Convert.ToString(((Range)worksheet.Cells[row, column]).Value);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static bool HasMetaData(_Worksheet worksheet, int row)
        {
            // A row has metadata when column 1 or column 2 (A or B) holds any value.
            return (GetCellValueAsString(worksheet, row, 1) != string.Empty) || (GetCellValueAsString(worksheet, row, 2) != string.Empty);
        }

        public static bool IsTargetCellsEmpty(Range target)
        {
            try
            {
                // A null value converts to "" and gives true; a multi-cell range returns an array
                // whose string form is the type name, so it gives false. An exception also gives
                // false.
                return Microsoft.VisualBasic.Strings.Len(Convert.ToString(target.Value)) == 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void CloseFormIfExist(ref IntPtr hwnd, _Workbook workbook)
        {
            // The validated handle is written back through ref, so the caller's copy is updated
            // even when no message is sent.
            hwnd = GlobalFunctions.ValidateHwnd(hwnd);

            if (hwnd != IntPtr.Zero)
            {
                // WM_CLOSE is sent when the workbook's name passes the IsFensatiaXLA check, or
                // else when exactly one workpaper is open in that Excel instance.
                if (GlobalFunctions.IsFensatiaXLA(workbook.Name))
                {
                    const int WM_CLOSE = 0x0010;
                    
                    UpgradeHelpers.WinAPI.PInvoke.SafeNative.user32.SendMessage(hwnd.ToInt32(), WM_CLOSE, 0, 0);
                }
                else if (CountOpenExcelWorkpapers(workbook.Application) == 1)
                {
                    const int WM_CLOSE = 0x0010;
                 
                    UpgradeHelpers.WinAPI.PInvoke.SafeNative.user32.SendMessage(hwnd.ToInt32(), WM_CLOSE, 0, 0);
                }
            }
        }

        private static bool SetActivePrinter(string sPrinterString, _Application application)
        {
            try
            {
                // Excel throws when the printer string is not accepted, and that is turned into
                // false so callers can try other strings.
                application.ActivePrinter = sPrinterString;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SetPrinter(_Application excelApp, string sPrinterName, string sPortName)
        {
            // First tries "Name on Port"; if that fails it tries "Name on Ne00:" through "Name on
            // Ne10:" (11 attempts) and stops at the first one Excel accepts, leaving the printer
            // unchanged if none works.
            if (!SetActivePrinter(sPrinterName + " on " + sPortName, excelApp))
            {
                for (int i = 0; i <= 10; i++)
                {
                    if (SetActivePrinter(sPrinterName + " on Ne" + i.ToString("00") + ":", excelApp))
                        break;
                }
            }
        }

        public static bool ContainsChart(_Application excelApp)
        {
            try
            {
                // Application.Charts holds the chart sheets of the active workbook, so embedded
                // charts on worksheets are not counted; an error such as having no active workbook
                // gives false.
                return excelApp.Charts.Count != 0;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void SetRemovePersonallInformation(ICommandContextExcel commandContext)
        {
            try
            {
                // The option is only ever switched off, and only for a binder that is not
                // finalized and a workpaper with no reviewer; any error is ignored.
                if (commandContext.Workbook.RemovePersonalInformation && !commandContext.Binder.IsFinalized)
                {
                    if (string.IsNullOrEmpty(commandContext.Workpaper.Reviewer))
                        commandContext.Workbook.RemovePersonalInformation = false;
                }
            }
            catch (Exception)
            {
            }
        }

        public static void SetShapePlacementToMoveAndSize(_Application application)
        {
            foreach (_Worksheet sheet in application.ActiveWorkbook.Worksheets)
            {
                foreach (Shape shape in sheet.Shapes)
                {
                    // Each shape has its own try block, so one shape that rejects the new
                    // placement does not stop the others.
                    try
                    {
                        shape.Placement = XlPlacement.xlMoveAndSize;
                    }
                    catch (Exception)
                    {
                        // skipping object
                    }
                }
            }
        }

        public static _Workbook FindWorkbookIfOpen(_Application excelApp, WorkpaperGuid workpaperGuid)
        {
            try
            {
                // The match uses Contains on the name, which is case-sensitive, unlike the
                // ignore-case search in GetWorkbookByGuids; any COM error gives null.
                return excelApp.Workbooks.Cast<_Workbook>().FirstOrDefault(workbook => workbook.Name.Contains(workpaperGuid.ToString()));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void ActivateSheet1(_Application excelApp, _Workbook workbook)
        {
            // Sheets is 1-based, so index 1 is the first sheet in tab order; the cast requires
            // that sheet to be a worksheet, not a chart sheet.
            using (var scopeExcelEnableEvents = new ScopeExcelEnableEvents(excelApp))
            {
                ((_Worksheet)workbook.Sheets[1]).Activate();
            }
        }
    }
}
