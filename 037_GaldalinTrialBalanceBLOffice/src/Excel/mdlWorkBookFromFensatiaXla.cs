/*
 * Static helpers over the Excel interop object model for trial balance workbooks. Two methods walk
 * a workbook's sheets in order to find the first visible one and compare it with a given sheet,
 * and another looks up an open workbook by name. IsLSReport classifies a workbook by its full
 * path, and ProtectFundReportSheet combines it with an enhanced-report check before switching
 * protection on the active sheet. GetHeaderColumn scans row 10 of the active sheet for a header,
 * and it reports errors to the user instead of throwing.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.Office.Helpers;
using XlAppObject = Microsoft.Office.Interop.Excel;
using XlObject = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.BL.Office.Excel
{
    public static class mdlWorkBookFromFensatiaXla
    {
        /// <summary>
        /// Returns true only when the first sheet in Worksheets order whose state is xlSheetVisible
        /// has the same Index as sheet. Hidden sheets are skipped. Null arguments or a workbook
        /// with no visible sheet give false.
        /// </summary>
        public static bool isFirstVisibleSheet(XlObject._Workbook workbook, XlObject._Worksheet sheet)
        {
            try
            {
                if (workbook != null && sheet != null)
                {
                    foreach (XlObject.Worksheet sh in workbook.Worksheets)
                    {
                        //Jeżeli znajdzie arkusz widoczny
                        if (sh.Visible == XlObject.XlSheetVisibility.xlSheetVisible)
                        {
                            return sheet.Index == sh.Index;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return false;
        }

        /// <summary>
        /// Runs the same scan but returns an index. For example, with sheet 1 hidden and sheet 2
        /// visible, passing sheet 2 gives 2 and passing sheet 3 gives -1. Null arguments or no
        /// visible sheet give 0.
        /// </summary>
        public static int GetFirstVisibleSheet(XlObject._Workbook workbook, XlObject._Worksheet sheet)
        {
            try
            {
                if (workbook != null && sheet != null)
                {
                    foreach (XlObject.Worksheet sh in workbook.Worksheets)
                    {
                        //Jeżeli znajdzie arkusz widoczny
                        if (sh.Visible == XlObject.XlSheetVisibility.xlSheetVisible)
                        {
                            return sheet.Index == sh.Index ? sh.Index : -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return 0;
        }

        public static bool IsLSReport(XlObject._Workbook Wb)
        {
            try
            {
                // The type is derived from the workbook's full path, and any failure in the lookup
                // propagates to the caller.
                return WorkpaperTypeHelper.IsLSReport(WorkpaperTypeHelper.GetWorkpaperType(ExcelWorkbook.GetFullName(Wb)));
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static XlAppObject._Workbook FindWorkbookByName(XlAppObject._Application excelApp, string wbName)
        {
            try
            {
                XlAppObject._Workbook retValue = null;

                // An empty name returns null without enumerating. Names are compared with exact,
                // case-sensitive equality, and the first match wins.
                if (wbName == string.Empty)
                    return retValue;
                foreach (XlAppObject.Workbook workbook in excelApp.Workbooks)
                {
                    if (workbook.Name == wbName)
                        return workbook;
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return null;
        }


        public static void ProtectFundReportSheet(XlObject._Workbook oWB, bool bProtect)
        {
            try
            {
                // The && chain short-circuits, so the enhanced-report and sheet checks run only
                // for LS reports. Only a first-position sheet not named "1" qualifies.
                if (IsLSReport(oWB) && EnhancedReportHelper.IsEnhancedReport(oWB) && oWB.ActiveSheet.Index == 1 && oWB.ActiveSheet.Name != "1")
                {
                    oWB.ActiveSheet.EnableOutlining = true;
                    // Protect runs only on an unprotected sheet and Unprotect only on a protected
                    // one, so repeated calls change nothing. Both calls must use the same
                    // password. UserInterfaceOnly is true, and formatting cells, columns and rows
                    // and inserting hyperlinks stay allowed.
                    if (bProtect && oWB.ActiveSheet.ProtectContents == false)
                        oWB.ActiveSheet.Protect("NoSystem", false, Type.Missing, Type.Missing, true, true, true, true, Type.Missing, Type.Missing, true, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                    else if (!bProtect && oWB.ActiveSheet.ProtectContents == true)
                        oWB.ActiveSheet.Unprotect("NoSystem");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public static int GetHeaderColumn(XlAppObject._Application excelApp, string sColumnHeader)
        {
            try
            {
                var iCountOfColumns = 1;
                Range rTemp;
                //Szukaj dzierżącego nazwę pola w wierszu 10
                do
                {
                    // Cells on the application addresses its active sheet, so the caller must
                    // activate the right sheet first.
                    rTemp = excelApp.Cells[10, iCountOfColumns];
                    if (Convert.ToString(rTemp.Value) == sColumnHeader)
                    {
                        return iCountOfColumns;
                    }
                    // Blank cells in columns 1 to 6 do not stop the search. From column 7, the
                    // first blank ends it, e.g. headers in A to E with G blank stop at column 7.
                    if (iCountOfColumns > 6 && Convert.ToString(rTemp.Value) == string.Empty)
                        break;
                    iCountOfColumns += 1;
                } while (true);
            }
            catch (Exception ex)
            {
                // After tracing and showing the error, the method falls through to return 0.
                // Because columns are 1-based, 0 means either not found or failed.
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return 0;
        }
    }
}
