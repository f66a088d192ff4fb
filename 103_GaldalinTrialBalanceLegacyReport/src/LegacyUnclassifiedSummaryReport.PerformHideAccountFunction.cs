/*
 * Two Excel helpers for the unclassified summary report that drive the shared Excel application
 * object in LegacyReportsGlobalVariables. PerformHideAccountFunction selects a sheet and then
 * either hides group rows whose grouping holds no accounts in the database, or unhides every row.
 * ProcessTotalRowBoarder reads column keys from row 10, looks each one up in the Columns table and
 * draws total or variance borders on one given row. Both return null on every path and catch their
 * exceptions, so callers carry on after a failure.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using System;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        private object PerformHideAccountFunction(bool bHide, int iSheet, int iType)
        {
            int iRow = 0;
            string iGroupingID = string.Empty;
            string sRowType = string.Empty;
            string iAcctName = string.Empty;
            try
            {
                // The sheet is selected first because EndOfCol, EndOfRow2 and the later Cells and
                // Rows calls all act on the active sheet.
                LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Select();
                Sheet1Right = LegacyReportsStaticFunctions.EndOfCol();
                Sheet1Bottom = LegacyReportsStaticFunctions.EndOfRow2();
                iRow = 13;
                iGroupingID = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value);
                // A bottom row of 10 or less means there are no data rows, so neither hiding nor
                // unhiding takes place.
                if (Sheet1Bottom <= 10)
                {
                    return null;
                }
                if (bHide)
                {
                    // The condition tests the grouping ID read in the previous pass, so the row
                    // holding "-4" is still processed before the loop ends. The loop also stops
                    // once it passes Sheet1Bottom.
                    while (iGroupingID != "-4")
                    {
                        iGroupingID = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value);
                        if (Sheet1Bottom < iRow)
                        {
                            break;
                        }
                        sRowType = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value);
                        iAcctName = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value);
                        // Only G1, G2 and G3 group rows are changed. For each one the database
                        // counts the accounts for its grouping ID and name.
                        if (sRowType == "G1" || sRowType == "G2" || sRowType == "G3")
                        {
                            if (Galdalin.TrialBalance.BL.AoDB.GetNumberAccountInGroup(LegacyReportsGlobalVariables.gConnectionObject, iGroupingID, iAcctName, LegacyReportsGlobalVariables.gTrialBalanceIntID) <= 0)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Rows[iRow].Hidden = true;
                            }
                            else
                            {
                                // Rows with accounts are explicitly unhidden, so calling this
                                // again shows groups that have since gained accounts.
                                LegacyReportsGlobalVariables.oxlAPP.Rows[iRow].Hidden = false;
                            }
                        }
                        iRow++;
                    }
                }
                else
                {
                    // Selecting all cells changes the user's selection as a side effect of
                    // unhiding every row.
                    LegacyReportsGlobalVariables.oxlAPP.Cells.Select();
                    LegacyReportsGlobalVariables.oxlAPP.Selection.EntireRow.Hidden = false;
                }
            }
            catch (Exception ex)
            {
                // The error is only traced here, with no message shown, unlike in
                // ProcessTotalRowBoarder.
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        private object ProcessTotalRowBoarder(int iLevel, int iRow, bool bShowLine, string sGroup = "")
        {
            string iData = string.Empty;
            TBSearchResult tBSearchResult = null;
            int iCol = 5;
            try
            {
                // Row 10 holds one column key per column, starting at column 5. The loop stops
                // only when it reads the "-1" end marker.
                while (true)
                {
                    iData = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
                    if (iData == "-1")
                    {
                        break;
                    }
                    double result = 0.0;
                    // Borders are drawn only for numeric keys when bShowLine is set and iLevel is
                    // below 3.
                    if (double.TryParse(iData, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out result) && bShowLine && iLevel < 3)
                    {
                        string iTable = "Columns";
                        tBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, iTable, "PrimaryKey", iData, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                        if (tBSearchResult != null)
                        {
                            // For example, a column of type 4 at level 2 gets a variance line with
                            // border column 2. At level 0 the same column falls through to
                            // SetTotalLine. Type 5 columns get no line.
                            if (tBSearchResult.Type == 4 && (iLevel == 2 || iLevel == 5 || iLevel == 1))
                            {
                                int iBorderColumn = 2;
                                LegacyReportsStaticFunctions.SetTotalLineForVariance(iBorderColumn, LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iCol]);
                            }
                            else if (tBSearchResult.Type != 5)
                            {
                                int iLevel2 = iLevel;
                                LegacyReportsStaticFunctions.SetTotalLine(iLevel2, LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iCol]);
                            }
                        }
                    }
                    iCol++;
                }
                tBSearchResult = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }
            return null;
        }
    }
}
