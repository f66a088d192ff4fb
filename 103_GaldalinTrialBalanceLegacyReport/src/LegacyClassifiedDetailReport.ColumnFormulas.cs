/*
 * Builds Excel formulas for the classified detail report and supplies the values that feed it.
 * ProcessColumnFormula walks header row 10, looks each numeric header up in the cached Columns
 * recordset, turns its stored formula into row 13 cell references and auto-fills it down to the
 * report bottom. GetColumnFormula, TBMatrix and CalcTAGQueryValue return a column's formula or
 * amount from the cache, the current pivot record or a stored procedure. ReadReportInfoInfo copies
 * the pivot record's grouping fields into a ReportInfo. The lookup helpers trace exceptions and
 * fall back to 0 or an empty string, while the sheet-editing methods rethrow.
 */
using System;
using System.Data;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.Utils;

using Vb6 = Microsoft.VisualBasic;
using UpgradeHelpers.VB6;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        /// <summary>
        /// Writes a formula into row 13 under each calculated header and fills it down to row
        /// Sheet1Bottom + 2. Headers are read from sheet iTHSheet + 1, but formulas are written
        /// through oxlAPP.Cells, which is the active sheet, so the caller must activate the target
        /// sheet first.
        /// </summary>
        private void ProcessColumnFormula(int iTHSheet)
        {
            try
            {
                //Loop thro Single row of headers and Look-up formula in GL_Columns Table
                //         If header text is a Qunatity or is an ID field then skip
                //         otherwise look up a formula 
                //Replace any ID(ID or IDQ) values with the appropriate Excel location pipe for add
                //Copy the Excel formula to the offset Grouping names
                int iStartingColumn = 0;
                // For iTHSheet 4 the scan starts one column further right: with Sheet1Left = 1 it
                // begins at column 4 instead of column 3.
                if (iTHSheet == 4)
                {
                    iStartingColumn = Sheet1Left + 3;
                }
                else
                {
                    iStartingColumn = Sheet1Left + 2;
                }
                //Loop thro Single row of headers and Look-up formula in GL_Columns Table
                for (int iIndex = iStartingColumn, loopTo = Sheet1Left + iNumberOfColumns + 1; iIndex <= loopTo; iIndex++)
                {
                    // The header text for column iIndex comes from row 10 of sheet iTHSheet + 1.
                    string sValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1].Cells[10, iIndex].Value);
                    // The first empty header ends the scan, even if later columns within the loop
                    // bound still hold headers.
                    if (!string.IsNullOrEmpty(sValue) )
                    {
                        // IndexOf returns -1 when the text is absent, so +1 == 0 means the header
                        // contains neither "UQ" nor "ID". Headers that contain either are skipped,
                        // and the rest are taken as Columns primary keys.
                        if (sValue.IndexOf("UQ") + 1 == 0 && sValue.IndexOf("ID") + 1 == 0)
                        {
                            // The header text is converted to an int and used as the primary key
                            // into g_oColumnsRS. A null result means the key was not found, and
                            // the header is skipped.
                            var txtrsColumns = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns", "PrimaryKey", Galdalin.CommonLibrary.GaldalinConvert.ToInt32(sValue), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if (txtrsColumns != null)
                            {
                                // Only columns with a non-blank stored formula are processed; the
                                // auto-fill below also sits inside this check.
                                if (txtrsColumns.Formula.Trim().Length > 0)
                                {
                                    //Parse Formula
                                    string Formula1 = null;
                                    // Each formula parameter is matched to the sheet column whose
                                    // row 10 header equals it, giving one row 13 reference per
                                    // match.
                                    for (int v = 1, loopTo1 = LegacyReportsStaticFunctions.MaxFormulaPara(txtrsColumns.Formula); v <= loopTo1; v++)
                                    {
                                        string sLookUpCol = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(txtrsColumns.Formula, v).ToString();
                                        //Convert to XL row/col
                                        int i10Column = LegacyReportsStaticFunctions.FindColumnInRow10(sLookUpCol);
                                        // The first parameter starts the text as "=", then the
                                        // stored formula's text before "(", then "(". This makes
                                        // the stored prefix the Excel function name.
                                        if (v == 1)
                                        {
                                            Formula1 = "=";
                                            Formula1 = Formula1 + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(txtrsColumns.Formula, "(") + "(";
                                        }
                                        if (i10Column > 0)
                                        {
                                            // Vb6 Str(13) yields " 13" with a leading sign space,
                                            // hence the Trim. Parameters with no matching header
                                            // (column 0) are left out, so matches at columns 4 and
                                            // 6 append NumToXlLetter(4)+"13," and
                                            // NumToXlLetter(6)+"13,".
                                            Formula1 = Formula1 + LegacyReportsStaticFunctions.NumToXlLetter(i10Column).Trim() + Vb6.Conversion.Str(13).Trim() + ",";
                                        }
                                    }
                                    // With no matched parameter the text ends in "(", or stays
                                    // null when the formula has no parameters, and row 13 is left
                                    // as it was. Otherwise the trailing comma becomes ")", so
                                    // "=X(D13,F13," becomes "=X(D13,F13)".
                                    if (!string.IsNullOrEmpty(Formula1))
                                    {
                                        if (Vb6.Strings.Mid(Formula1, Formula1.Length, 1) == ",")
                                        {
                                            Formula1 = Vb6.Strings.Mid(Formula1, 1, Formula1.Length - 1);
                                            Formula1 = Formula1 + ")";
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[13, iIndex].Formula = Formula1;
                                        }
                                    }

                                    //Copy the the offset Formula
                                    if (LegacyReportsStaticFunctions.NumToXlLetter(iIndex).Trim() + Vb6.Conversion.Str(13).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(iIndex).Trim() + Vb6.Conversion.Str(Sheet1Bottom + 2).Trim())
                                    {
                                        // The two addresses differ unless Sheet1Bottom + 2 equals
                                        // 13, so the fill runs whenever the report extends below
                                        // row 13. It also runs when no new formula was written and
                                        // copies whatever row 13 holds. Excel shifts relative
                                        // references per row, so D13 becomes D14 one row down.
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[13, iIndex].Select();
                                        LegacyReportsGlobalVariables.oxlAPP.Selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, iIndex], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, iIndex]], Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                 throw;
            }
        }

        /// <summary>
        /// Applies m_sDateFormat as the number format of cell F3 (row 3, column 6) on the fourth
        /// sheet of the given application.
        /// </summary>
        public void SetDateFormat(Microsoft.Office.Interop.Excel._Application myApp)
        {
            try
            {
                myApp.Sheets[4].Cells[3, 6].NumberFormat = m_sDateFormat;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }

        /// <summary>
        /// Returns the pivot record's value for the header, or 0 on failure. COM exceptions are
        /// also shown to the user in an error box; other exceptions are only traced.
        /// </summary>
        private double TBMatrix(ADORecordSetHelper rsPivot, int iCurrentHeader)
        {
            double functionReturnValue = 0;
            try
            {
                functionReturnValue = 0;

                try
                {
                    functionReturnValue = GetTBMatrixValue(rsPivot, iCurrentHeader);
                }
                catch (System.Exception thrown)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(thrown);

                    System.Runtime.InteropServices.COMException exCOM = thrown as System.Runtime.InteropServices.COMException;
                    if (exCOM != null)
                    {
                        Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), thrown);
                    }

                    return functionReturnValue;
                }

                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        private double GetTBMatrixValue(ADORecordSetHelper rsPivot, int iCurrentHeader)
        {
            double functionReturnValue = 0;
            try
            {
                try
                {
                    functionReturnValue = Convert.ToDouble(rsPivot[iCurrentHeader.ToString()]);
                    return functionReturnValue;
                }
                catch (System.Exception thrown)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(thrown);
                }
                functionReturnValue = 0;

                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        /// <summary>
        /// Returns the stored formula for a Columns primary key. It returns an empty string when
        /// the key is 0, the column is not found, its Type is not 2 or its formula is empty. Lookup
        /// errors are traced, shown to the user and also give an empty string.
        /// </summary>
        public string GetColumnFormula(int iCurrentHeader)
        {
            string functionReturnValue = null;
            try
            {
                functionReturnValue = string.Empty;
                try
                {
                    if (iCurrentHeader == 0)
                    {
                        return string.Empty;
                    }
                    string sRetVal = string.Empty;

                    var txtrsGLColumns = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns", "PrimaryKey", iCurrentHeader, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    if (txtrsGLColumns != null)
                    {
                        if (txtrsGLColumns.Type == 2) //CalculatedColumn
                        {
                            if (!string.IsNullOrEmpty(txtrsGLColumns.Formula))
                            {
                                sRetVal = txtrsGLColumns.Formula;
                            }
                        }
                    }
                    functionReturnValue =sRetVal;
                }
                catch (System.Exception thrown)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(thrown);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), thrown);
                }

                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        /// <summary>
        /// Fetches a column's total group balance for the current trial balance, trial balance type
        /// and GroupingID from a stored procedure. Column 0 returns 0 without a query. No row, an
        /// unparsable Balance or any exception also gives 0, and exceptions are only traced.
        /// </summary>
        private double CalcTAGQueryValue(int nColumnID)
        {
            double functionReturnValue = 0;
            try
            {
                functionReturnValue = 0;
                try
                {
                    if (nColumnID == 0)
                    {
                        return 0;
                    }

                    // Column 1 is remapped only when mTbType converts to 0; every other column and
                    // type passes through unchanged.
                    if (StringsHelper.ToDoubleSafe(mTbType) == 0)
                    {
                        if (nColumnID == 1)
                        {
                            //Column ID 1 = Current Year  
                            nColumnID = 3;
                            // Since TBType = Actual Use Current Year only
                        }
                    }

                    // The invariant culture keeps culture-specific decimal or group separators out
                    // of the SQL text.
                    string sTbType = StringsHelper.ToDoubleSafe(mTbType).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    // All four arguments are numbers concatenated into the EXEC text. This call
                    // uses gTrialBalanceIntID and gConnectionObject, not the ...2 variants used
                    // for the Columns lookups.
                    string sSQL = "EXEC [dbo].[USP_TB_Bin_GetTotalGroupBalanceByColumnID]  @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString()
                                                                                            + " ,@i_iTrialBalanceTypeIntID =" + sTbType
                                                                                            + " ,@i_iGroupingListIntID = " + GroupingID.ToString()
                                                                                            + " ,@i_iColumnIntID = " + nColumnID.ToString();

                    DataSet dtrs_withNolock = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCIForNesting(sSQL);

                    if (dtrs_withNolock.Tables[0].Rows.Count > 0)
                    {
                        // Convert.ToString and TryParse both use the current culture, so the
                        // balance round-trips with matching separators. If parsing fails,
                        // dParsedValue is 0.
                        double.TryParse(Convert.ToString(dtrs_withNolock.Tables[0].Rows[0]["Balance"]), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out double dParsedValue);
                        functionReturnValue = dParsedValue;
                    }
                }
                catch (System.Exception thrown)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(thrown);
                }

                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        /// <summary>
        /// Returns the field's value from the current record as text, mapping DBNull to an empty
        /// string. A failed read is traced, shown to the user and returns an empty string.
        /// </summary>
        private string GetStringFromRs(ADORecordSetHelper rsPivot, string sField)
        {
            string functionReturnValue = null;
            try
            {
                try
                {
                    object oValue = rsPivot[sField];
                    functionReturnValue = ((Convert.IsDBNull(oValue)) ? string.Empty : Convert.ToString(oValue));
                    return functionReturnValue;
                }
                catch (System.Exception thrown)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(thrown);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), thrown);
                }
                functionReturnValue = string.Empty;

                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        /// <summary>
        /// Copies the current pivot record's level indexes, account, grouping and sub-grouping
        /// fields into tGrp. An empty first table leaves tGrp unchanged. Each field goes through
        /// GetStringFromRs, so a missing field gives an empty string and its own error box while
        /// the other fields still load.
        /// </summary>
        private void ReadReportInfoInfo(ADORecordSetHelper rsPivot, ref ReportInfo tGrp)
        {
            try
            {
                try
                {
                    if (rsPivot.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                    tGrp.sRootID1 = GetStringFromRs(rsPivot, "FirstLevelIndex");
                    tGrp.sRootID2 = GetStringFromRs(rsPivot, "SecondLevelIndex");

                    tGrp.sAccount = GetStringFromRs(rsPivot, "AccountCharNo");
                    tGrp.sAccTypeName = GetStringFromRs(rsPivot, "SubGroupingAccoutType");
                    tGrp.sAccTypeDesc = GetStringFromRs(rsPivot, "SubGroupingAccoutTypeDescription");
                    tGrp.sAccClassUID = GetStringFromRs(rsPivot, "SubGroupingAccountClassIntID");
                    tGrp.sAccClassName = GetStringFromRs(rsPivot, "SubGroupingAccountClassName");
                    tGrp.sGrpAccTypeName = GetStringFromRs(rsPivot, "GroupingAccoutType");
                    tGrp.sGrpUID = GetStringFromRs(rsPivot, "GroupingIntID");
                    tGrp.sGrpAccClassID = GetStringFromRs(rsPivot, "GroupingAccountClassIntID");
                    tGrp.sGrpName = GetStringFromRs(rsPivot, "GroupingName");
                    tGrp.sSGrpUID = GetStringFromRs(rsPivot, "SubGroupingIntID");
                    tGrp.sSGrpName = GetStringFromRs(rsPivot, "SubGroupingName");
                    tGrp.sSGrpAccClassID = GetStringFromRs(rsPivot, "SubGroupingAccountClassIntID");
                    tGrp.sAccountDesc = GetStringFromRs(rsPivot, "AD_Description");
                }
                catch (System.Exception thrown)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(thrown);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), thrown);
                }
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        private string EncodeTotRowRange(string sRowTotGrp, int lCurRow)
        {
            string functionReturnValue = null;
            try
            {

                // Builds a SUM over sRowTotGrp, then "C", then the row number. For example, "A5:"
                // and lCurRow 12 give "=Sum(A5:C12)", so the caller must pass text that completes
                // a valid range.
                functionReturnValue = "=Sum(" + sRowTotGrp + "C" + lCurRow.ToString() + ")";
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        /// <summary>
        /// Turns accumulated terms into a formula by dropping the last character, expected to be a
        /// trailing separator: "C5+C9+" becomes "=C5+C9". Empty input gives an empty string rather
        /// than a lone "=", but a one-character input still yields "=".
        /// </summary>
        private string EncodeTotRowMultValue(string sSumRowAC)
        {
            string functionReturnValue = null;
            try
            {
                if (sSumRowAC == string.Empty)
                {
                    functionReturnValue = string.Empty;
                }
                else
                    functionReturnValue = "=" + Vb6.Strings.Left(sSumRowAC, sSumRowAC.Length - 1);
                return functionReturnValue;
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
        /// <summary>
        /// Unless ProcessWriteToIndex(string.Empty) returns true, deletes every row from RowB down
        /// whose column A holds text and keeps rows whose column A is empty. RowB is passed by ref
        /// and ends one past the last remaining used row.
        /// </summary>
        private void DeleteAllNonUserRows(Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref double RowB)
        {
            try
            {
                if (ProcessWriteToIndex(string.Empty))
                    return;

                // The count is taken once and decremented on each deletion, so the loop bound
                // follows the shrinking sheet.
                int iNumberOfRows = Sheet4.UsedRange.Rows.Count;
            

                while (RowB <= iNumberOfRows)
                {
                    string sDataLabel = Convert.ToString(Sheet4.Cells[RowB, 1].Value);
                    if (!string.IsNullOrEmpty(sDataLabel))
                    {
                        // Rows below a deleted row shift up, so RowB is not advanced and the row
                        // now at RowB is checked next. With RowB 5, rows 5 and 6 labelled and row
                        // 7 blank, two deletes run, then the former row 7 is checked at row 5.
                        Sheet4.Rows[RowB].Delete();
                        iNumberOfRows--;
                    }
                    else { RowB =RowB+1; }
                }
            }
            catch (Exception ex)
            {
                 throw;
            }
        }
    }
}
