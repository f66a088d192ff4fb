/*
 * Builds the first sheet of an unclassified detail report in Excel from a stored-procedure result.
 * It formats the sheet, stores the selected group and column lists in shared fields, runs the
 * query, writes the field names as headers on row 11 and pastes the rows from row 12 down,
 * starting at column C. It then reads columns D, E and F into arrays, blanks repeated group
 * labels, fills empty labels with "(blank)" and turns sentinel rows into group totals, then writes
 * the three columns back. Any exception is traced and shown to the user.
 */
using System;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.CommonLibrary.Tracing;
using Xl = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.LegacyReports;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Returns null both on success and after a caught exception. colLeadSel becomes the
        /// first-level index list that filters the query.
        /// </summary>
        private object SetPivotReportDetailFromDB(System.Collections.Specialized.OrderedDictionary colLeadSel)
        {
            object result = default(object);
            try
            {

                string strSQL = string.Empty;

                // The bar must exist before ResetRange, since Increment is called on it after each
                // stage below.
                CreateProBarIfNotExist();
                _progressBar.ResetRange(10);

                _progressBar.Increment();

                //	########################################################### Set 1st sheet

                SetSheet1AccountFormat();

                string sFirstLevelIndexList = string.Empty;
                sFirstLevelIndexList = LegacyReportsStaticFunctions.SaveSelectedGroupsByCollection(colLeadSel);
                // Both lists are kept in shared fields as well as used in the query, so other
                // members of this report see the same selection.
                g_sFirstLevelIndexList = sFirstLevelIndexList;

                string sBalanceTypePeriodMappingIntIDList = string.Empty;
                sBalanceTypePeriodMappingIntIDList = LegacyReportsStaticFunctions.AddSelectedColumnsInReportFromCollection(HeaderCollection);
                g_sBalanceTypePeriodMappingIntIDList = sBalanceTypePeriodMappingIntIDList;

                _progressBar.Increment();

                ((Xl._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Activate();

                // Sheet 1 was activated first because Application.Cells targets the active sheet,
                // so these labels and the headers below land there.
                LegacyReportsGlobalVariables.oxlAPP.Cells[10, 4].Value2 = "Sum of Balance";
                LegacyReportsGlobalVariables.oxlAPP.Cells[10, 7].Value2 = "UID4";
                LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Cells[8, 5].Value2 = GroupingID;
                _progressBar.Increment();

                // Both lists are concatenated into the command text as they are, so they must
                // already be in the form the procedure expects. View 1 and both filter flags are
                // fixed.
                strSQL = "EXEC " + "[dbo].[USP_TB_Bin_TBReportSelectByGroupSubGroupAccount]" + " " + "@i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " " + ",@i_iGroupingListIntID = " + GroupingID + " " + ",@i_iViewIntID = 1" + " " + ",@i_cFilterByFirstLevelIndexFlg = 'T'" + " " + ",@i_sFirstLevelIndexList = " + sFirstLevelIndexList + " " + ",@i_cFilterByBalanceTypePeriodFlg   = 'T'" + " " + ",@i_sBalanceTypePeriodMappingIntIDList  = " + sBalanceTypePeriodMappingIntIDList;

                ADORecordSetHelper rs = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCINew(strSQL);

                _progressBar.Increment();

                // Writes one header cell per result field, moving right from column C. With three
                // fields, the names go to C11, D11 and E11.
                int iCount = rs.FieldsMetadata.Count - 1;
                for (int iI = 0; iI <= iCount; ++iI)
                {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[11, 3 + iI].Value2 = (rs.FieldsMetadata[iI].ColumnName);
                }
                _progressBar.Increment();
                SavePivotDimension(rs);

                SetSheet1NumberFormat();

                // Data starts at row 12, column 3, directly under the headers, which is why both
                // passes below begin at row 12.
                ExcelDataTransferHelper.PasteToExcelForReport(rs, 12, 3, LegacyReportsGlobalVariables.oxlAPP);

                _progressBar.Increment();

                //###############################################   Creat Matrix
                CreateMatrixSheet1Dictionary();

                InitSheetCurrentRow();

                int iDataRow = 0;

                string strClassIndexNoRegion = string.Empty;
                _progressBar.Increment();

                iDataRow = 12;
                // Whole columns are read into arrays indexed [row, 1], so the passes edit memory
                // rather than cells, and row numbers match sheet rows.
                dynamic vColumnD = ((Xl.Range)LegacyReportsGlobalVariables.oxlAPP.Columns["d"]).Value;
                dynamic vColumnE = ((Xl.Range)LegacyReportsGlobalVariables.oxlAPP.Columns["e"]).Value;
                dynamic vColumnF = ((Xl.Range)LegacyReportsGlobalVariables.oxlAPP.Columns["f"]).Value;

                if (vColumnD != null && vColumnE != null && vColumnF != null)
                {
                    // The first empty cell in column D ends the data, and this row count also
                    // bounds the second pass.
                    while (!string.IsNullOrEmpty(Convert.ToString(vColumnD[iDataRow, 1])))
                    {
                        // A new column D value starts a group: it is kept, and an empty E on that
                        // row becomes "(blank)". Rows repeating the previous value have D cleared,
                        // so for the D values A, A, A only the first row shows A.
                        if (vColumnD[iDataRow, 1] != strClassIndexNoRegion)
                        {
                            strClassIndexNoRegion = vColumnD[iDataRow, 1];
                            if (strClassIndexNoRegion != string.Empty && string.IsNullOrEmpty(Convert.ToString(vColumnE[iDataRow, 1])))
                            {
                                vColumnE[iDataRow, 1] = "(blank)";
                            }
                        }
                        else
                        {
                            vColumnD[iDataRow, 1] = string.Empty;

                            if (string.IsNullOrEmpty(Convert.ToString(vColumnE[iDataRow, 1])))
                            {
                                vColumnE[iDataRow, 1] = "(blank)";
                            }
                            else if (vColumnE[iDataRow, 1] == "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz")
                            {
                                vColumnF[iDataRow, 1] = string.Empty;
                                vColumnE[iDataRow, 1] = string.Empty;
                                vColumnD[iDataRow, 1] = strClassIndexNoRegion + " Total";
                            }
                            else if (string.IsNullOrEmpty(Convert.ToString(vColumnF[iDataRow, 1])))
                            {
                                vColumnF[iDataRow, 1] = "(blank)";
                            }
                        }
                        iDataRow++;
                    }

                    _progressBar.Increment();

                    int iLastRow = 0;
                    iLastRow = iDataRow;
                    iDataRow = 12;
                    strClassIndexNoRegion = string.Empty;
                    // This pass repeats the grouping for column E over the same rows. It sees the
                    // "(blank)" and cleared values left by the first pass, so a total row from
                    // that pass has an empty E.
                    while (iDataRow < iLastRow)
                    {
                        if (vColumnE[iDataRow, 1] != strClassIndexNoRegion)
                        {
                            strClassIndexNoRegion = vColumnE[iDataRow, 1];
                            // F gets "(blank)" only on a row that starts a new E value and either
                            // still shows a D label or has E equal to "(blank)".
                            if (((strClassIndexNoRegion != string.Empty && vColumnD[iDataRow, 1] != string.Empty) || strClassIndexNoRegion == "(blank)") && string.IsNullOrEmpty(Convert.ToString(vColumnF[iDataRow, 1])))
                            {
                                vColumnF[iDataRow, 1] = "(blank)";
                            }
                        }
                        else
                        {
                            vColumnE[iDataRow, 1] = string.Empty;
                            // A sentinel in F marks an E subtotal: E becomes, for example, "X
                            // Total", and F is cleared.
                            if (vColumnF[iDataRow, 1] == "zzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzzz")
                            {
                                vColumnF[iDataRow, 1] = string.Empty;
                                vColumnE[iDataRow, 1] = strClassIndexNoRegion + " Total";
                            }
                        }
                        iDataRow++;
                    }
                }

                // Written back even when the null check skipped both passes, in which case the
                // columns get back what was read.
                LegacyReportsGlobalVariables.oxlAPP.Columns["d"].Value2 = (vColumnD);
                LegacyReportsGlobalVariables.oxlAPP.Columns["e"].Value2 = (vColumnE);
                LegacyReportsGlobalVariables.oxlAPP.Columns["f"].Value2 = (vColumnF);

                _progressBar.Increment();
            }
            catch (Exception ex)
            {

                // Errors are logged and shown rather than rethrown, so the caller continues with a
                // null result, just as on success.
                GaldalinTrace.WriteException(ex);
                Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
                result = null;
                return result;
            }
            result = null;
            return result;

        }


    }
}
