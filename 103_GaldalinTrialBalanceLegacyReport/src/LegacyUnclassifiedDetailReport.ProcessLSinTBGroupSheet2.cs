/*
 * Runs a stored procedure for the current trial balance and grouping and pastes its rows into the
 * active Excel sheet, starting at row 14, column A. It then blanks column A on some rows, chosen
 * by the text in columns B and C. Next it clears the contents of H13:IC50000 and writes "-4" into
 * column A of the last pasted row. The result is two rows below that last row, or 0 when the query
 * returns no rows or any step throws.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.Data;
using System;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        private int ProcessLSinTBGroupSheet2()
        {
            int result;
            ADORecordSetHelper recordSet = default(ADORecordSetHelper);
            string sSQL = string.Empty;
            int lastRow = default(int);
            // Result only changes after all the sheet work succeeds, so an empty query or a caught
            // exception both return 0.
            result = 0;
            try
            {
                recordSet = null;
                sSQL = string.Empty;
                CreateProBarIfNotExist();
                // The two list values are inserted as they stand, with no quotes added, so they
                // must already be valid SQL literals.
                sSQL = "EXEC [dbo].[USP_TB_Bin_TBReportSelectByGroupSubGroupAccountS2] @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString()
                    + " ,@i_iGroupingListIntID = " + GroupingID.ToString()
                    + " ,@i_iViewIntID = 1 ,@i_cFilterByFirstLevelIndexFlg = 'T' ,@i_sFirstLevelIndexList = " + g_sFirstLevelIndexList
                    + " ,@i_cFilterByBalanceTypePeriodFlg   = 'T' ,@i_sBalanceTypePeriodMappingIntIDList  = " + g_sBalanceTypePeriodMappingIntIDList
                    + " ,@i_cExcludeBalanceColumnInResultFlg = 'T'";
                recordSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(sSQL);
                if (recordSet != null && recordSet.Tables[0].Rows.Count > 0)
                {
                    ExcelDataTransferHelper.PasteToExcelForReport(recordSet, 14, 1, LegacyReportsGlobalVariables.oxlAPP);
                    // Each whole column is read once into an array indexed as [row, 1]. The loop
                    // then works in memory, and column A is written back in a single call after
                    // it.
                    dynamic columnAValues = ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns["a"]).Value;
                    dynamic columnBValues = ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns["b"]).Value;
                    dynamic columnCValues = ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns["c"]).Value;
                    int row = 14;
                    // The scan starts at the first pasted row and stops at the first row whose
                    // column B is empty.
                    while (!string.IsNullOrEmpty(Convert.ToString(columnBValues[row, 1])))
                    {
                        // Column A is blanked in three cases: when C is empty, when C is "G2" and
                        // B ends with ")", or when C is "G1" and B ends with "l". Every other row
                        // keeps its value.
                        if (string.IsNullOrEmpty(Convert.ToString(columnCValues[row, 1])))
                        {
                            columnAValues[row, 1] = string.Empty;
                        }
                        else if (Convert.ToString(columnCValues[row, 1]) == "G2" && Convert.ToString(columnBValues[row, 1]).EndsWith(")"))
                        {
                            columnAValues[row, 1] = string.Empty;
                        }
                        else if (Convert.ToString(columnCValues[row, 1]) == "G1" && Convert.ToString(columnBValues[row, 1]).EndsWith("l"))
                        {
                            columnAValues[row, 1] = string.Empty;
                        }
                        row++;
                    }
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns["a"]).Value2 = columnAValues;
                    columnAValues = null;
                    columnBValues = null;
                    columnCValues = null;
                    LegacyReportsGlobalVariables.oxlAPP.Range["H13:IC50000", Type.Missing].ClearContents();
                    ((RecordSetHelper)recordSet).MoveLast();
                    ((RecordSetHelper)recordSet).MoveFirst();
                    // For example, 10 rows are pasted into rows 14 to 23, so lastRow is 23 and the
                    // result is 25.
                    lastRow = Convert.ToInt32(recordSet.Tables[0].Rows.Count + 13);
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[lastRow, 1]).Value2 = "-4";
                    result = lastRow + 2;
                }
                else
                {
                    result = 0;
                }
            }
            catch (Exception exc)
            {
                // The error is traced and shown to the user, and result keeps its 0.
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }
            return result;
        }
    }
}
