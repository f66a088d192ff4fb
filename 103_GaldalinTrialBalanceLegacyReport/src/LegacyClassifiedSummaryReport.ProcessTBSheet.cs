/*
 * Builds one worksheet of the classified summary report inside the shared Excel application held
 * in LegacyReportsGlobalVariables.oxlAPP. ProcessTBSheet prepares the sheet: it activates it,
 * unprotects and clears it for low report types, switches calculation to manual, and reads the
 * column layout and headers. It then calls PopulateDetails to write database rows from cell F13
 * down, and runs the steps for the chosen sheet. On sheet 1 that includes ProcessWPRefInColumn,
 * which scans the row 10 headers for work-paper reference columns. All steps share the global
 * Excel application, the connections and class fields such as Sheet1Left and iNumberOfColumns.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Globalization;
using UpgradeHelpers.Helpers;
using UpgradeHelpers;
using VB = Microsoft.VisualBasic;
using UpgradeHelpers.Interfaces;
using UpgradeHelpers.Gui;
using UpgradeHelpers.Events.EventsArgs;
using UpgradeHelpers.VB6;
using UpgradeHelpers.Microsoft.VisualBasic;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.Common.UpgradeHelpers.DB;
using Galdalin.TrialBalance.DAL;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using PostSharp;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Always returns null. Errors from the sheet-specific steps are traced and shown to the
        /// user, so the caller carries on. Errors from the earlier setup steps reach the caller.
        /// </summary>
        private object ProcessTBSheet(int iTHSheet, int iType, bool bLSProperty, ADORecordSetHelper rsPivot) {
            try {
                // Types 1 to 4 activate the sheet after iTHSheet; for example, iTHSheet 2 with
                // iType 3 activates sheet 3. Every other type activates iTHSheet itself.
                if(iType >= 1 && iType <= 4) {
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Activate();
                } else {
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
                }
                // For any iType below 5, including zero and negative values, both iTHSheet and the
                // active sheet are unprotected. Application-level Cells then clears the active
                // sheet, which for types 1 to 4 is the following sheet.
                if(iType < 5) {
                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Unprotect("NoSystem");
                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Unprotect("NoSystem");
                    LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
                }
                // Manual calculation stops Excel from recalculating after every cell written
                // during the bulk fill. Nothing in this method restores automatic calculation.
                LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
                SetColumn(iType);
                SetHeaderCollectionFromSheet(LegacyReportsGlobalVariables.oxlAPP);
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();
                ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Activate();
                // Sheet 1 and then iTHSheet are activated first, so iTHSheet is the active sheet
                // when the workpaper info is shown and A4 is selected.
                LegacyReportsStaticFunctions.DisplayWorkpaperInfo((int) LegacyReportsStaticFunctions.Reports.ClassifiedSummaryReport);
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[4, 1]).Select();
                // Sheet 4 takes its rows from the pivot recordset in ProcessLSGroup, so the
                // database fill is skipped for it.
                if(iTHSheet != 4) {
                    PopulateDetails(iTHSheet);
                }
                try {
                    // Sheet 1 is the only sheet that gets work-paper reference columns and journal
                    // entry processing, and these run before formatting and column hiding.
                    if(iTHSheet == 1) {
                        ProcessColumnFormula(iTHSheet);
                        ProcessWPRefInColumn(iTHSheet);
                        ProcessJEinTB();
                        ProcessWUinTB();
                        // The formatted span runs from Sheet1Left to iNumberOfColumns + 1 columns
                        // to its right. For example, Sheet1Left 7 with 10 columns formats columns
                        // 7 through 18.
                        FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                        HideTBColumns(iType, iColumnViewID);
                    } else if(iTHSheet == 4) {
                        // Each boolean option is stored in VB style, -1 for true and 0 for false,
                        // under the "DACLS" document properties before the group rows are built.
                        LegacyReportsStaticFunctions.Add_LSDocProperties("DACLS", bIncludeAll, (bHideEmptyGroup == true ? -1 : 0), (bZeroAccounts == true ? -1 : 0), (bPrintBlackWhite == true ? -1 : 0), (bShowWPRef == true ? -1 : 0), string.Empty, 0, 0);
                         
                        ProcessLSGroup(Convert.ToInt32(LegacyReportsStaticFunctions.ClassifiedFields.DA), rsPivot);
                        FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                        // Columns are hidden from the HeaderCollection read at the start of the
                        // method, not from iColumnViewID as on the other sheets.
                        HideTBColumnsLS(HeaderCollection);
                    } else {
                        ProcessColumnFormula(iTHSheet);
                        FormatColumn(Sheet1Left, Sheet1Left + iNumberOfColumns + 1, iType);
                        HideTBColumns(iType, iColumnViewID);
                    }
                    // All three branches end here: the sheets are hidden for this iType, the
                    // filter is set, and the first worksheet is left active.
                    LegacyReportsStaticFunctions.HideSheets(iType);
                    SetFilter();
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[1]).Activate();
                } catch(Exception exc) {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }
                return null;
            } catch(Exception exc) {
                throw;
            }
        }
        /// <summary>
        /// Writes one column of names into the active sheet, anchored at row 13, column 6, for
        /// sheets 1 to 3; any other sheet number does nothing. Always returns null, and database or
        /// Excel errors are traced and shown rather than thrown.
        /// </summary>
        private object PopulateDetails(int iTHSheet) {
            try {
                ADORecordSetHelper rsPopulate = null;
                string strSQL = string.Empty;
                Range rngTarget = null;
                try {
                    if(iTHSheet >= 1 && iTHSheet <= 3) {
                        if(iTHSheet == 1) {
                            // Sheet 1 is filled only when Sheet1Bottom is at least 12; below that
                            // its description column is left empty.
                            if(Sheet1Bottom >= 12) {
                                // Rows are ordered by AccountCharNo, so descriptions appear in
                                // account number order for the current trial balance.
                                strSQL = "SELECT Description FROM Account " + "WHERE TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " Order By AccountCharNo";
                                rsPopulate = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
                                // The version text selects which transfer helper copies the
                                // recordset. Both branches use the single cell F13 as the anchor
                                // the data is written down from.
                                if(LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf("8.0", StringComparison.CurrentCultureIgnoreCase) >= 0) { //office 97
                                    rngTarget = ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                    ExcelDataTransferHelper.ADOFromAccessToExcel97(rsPopulate, "Description", ref rngTarget);
                                } else {
                                    rngTarget = ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                    ExcelDataTransferHelper.ADOFromAccessToExcel2000(rsPopulate, "Description", ref rngTarget);
                                }
                                rsPopulate.Close(); ;
                            }
                        } else if(iTHSheet == 2) {
                            // Level 1 groupings of the selected grouping list, ordered by Sequence
                            // and then FirstLevelIndex. Conversion.Str puts a leading space before
                            // non-negative numbers, which leaves the SQL valid.
                            strSQL = "SELECT Grouping.Name FROM Grouping " + "WHERE GroupingLevel = 1 " + "AND Grouping.GroupingListIntID = " + Conversion.Str((object)GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + "ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";
                            rsPopulate = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
                            if(LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf("8.0", StringComparison.CurrentCultureIgnoreCase) >= 0) { //office 97
                                rngTarget = ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel97(rsPopulate, "Name", ref rngTarget);
                            } else {
                                rngTarget = ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel2000(rsPopulate, "Name", ref rngTarget);
                            }
                            rsPopulate.Close();                            
                        } else if(iTHSheet == 3) {
                            // Same as sheet 2 but for level 2 groupings, written to the same
                            // anchor cell on sheet 3.
                            strSQL = "SELECT Grouping.Name FROM Grouping " + "WHERE GroupingLevel = 2 " + "AND Grouping.GroupingListIntID = " + Conversion.Str((object)GroupingID) + " AND TrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString() + " " + "ORDER BY Grouping.Sequence, Grouping.FirstLevelIndex";
                            rsPopulate = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
                            if(LegacyReportsGlobalVariables.oxlAPP.Version.IndexOf("8.0", StringComparison.CurrentCultureIgnoreCase) >= 0) { //office 97
                                rngTarget = ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel97(rsPopulate, "Name", ref rngTarget);
                            } else {
                                rngTarget = ((_Application)LegacyReportsGlobalVariables.oxlAPP)[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, 6]];
                                ExcelDataTransferHelper.ADOFromAccessToExcel2000(rsPopulate, "Name", ref rngTarget);
                            }
                            rsPopulate.Close();                            
                        }
                        // On sheet 1 with Sheet1Bottom below 12 no recordset was opened, so
                        // rsPopulate is already null here.
                        rsPopulate = null;
                    }
                } catch(Exception exc) {
                    GaldalinTrace.WriteException(exc);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                }
                return null;
            } catch(Exception exc) {
                throw;
            }
        }
        
        /// <summary>
        /// Scans the row 10 headers from column 7 through TotalCol() for numeric column keys. Each
        /// key is looked up in the "Columns" mapping through the second connection. Columns whose
        /// type is a work-paper reference have their values written from row 13. Always returns
        /// null.
        /// </summary>
        private object ProcessWPRefInColumn(int iTHSheet) {
            try {
                string strMapped = string.Empty;
                TBSearchResult currentResult = null;
                int colIndex = TotalCol();
                for(int i = 7; i <= colIndex; i++) {
                    // An empty header becomes an empty string, which fails the number parse and is
                    // skipped. A header such as "15" passes, while text like "Balance" does not.
                    strMapped = Convert.ToString(System.Convert.ToString (((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value));
                    double d = 0;
                    if(double.TryParse(strMapped, NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out d)) {
                        string mappingName = "Columns";
                        // The cached columns recordset is passed by ref, so the search call can
                        // assign it a new value.
                        currentResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, mappingName, "PrimaryKey", strMapped, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                        if(currentResult != null) {
                            if(currentResult.Type == (int) LegacyReportsStaticFunctions.TBOutsideColumnType.WPRef) {
                                // For example, header "15" in column 9 becomes
                                // WPRefColumnToExcel(15, 9, 13).
                                WPRefColumnToExcel(GaldalinConvert.ToInt32(strMapped), i, 13);
                            }
                        }
                    }
                }
                currentResult = null;
                return null;
            } catch(Exception exc) {
                throw;
            }
        }
    }
}
