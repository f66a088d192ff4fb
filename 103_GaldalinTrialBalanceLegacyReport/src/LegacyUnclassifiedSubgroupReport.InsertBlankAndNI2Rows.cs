/*
 * Adds rows to the worksheet at a running row cursor and fetches group balances from the database
 * for the legacy unclassified subgroup report. CalcTAGQueryValue runs a stored procedure for one
 * column and returns the balance it reports, or 0. InsertBlankRow and InsertNI2Row first let
 * InsertOldRow supply rows for a row code, and insert and mark up a fresh row only when it adds
 * none. Both then apply row formatting and advance the caller's RowB by the number of rows used,
 * so successive calls stack rows downward.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    using UpgradeHelpers.VB6;
    using Microsoft.Office.Interop.Excel;
    using PostSharp.Aspects;
    using Galdalin.CommonLibrary;
    using System;
    using System.Data;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.Data;
    
    
    public partial class LegacyUnclassifiedSubgroupReport
        : LegacyReport
    {
        
        #region Functions
        
        /// <summary>
        /// Column ID 0 short-circuits to 0 without a query; any exception in the inner block is
        /// traced and also yields 0.
        /// </summary>
        private double CalcTAGQueryValue(int nColumnID)
        {
        
            // Begin of VB6 On Error Block
            try
            {
                double dblBalance = 0;
        
                try
                {
                    if (nColumnID == 0)
                    {
                        return 0;
                    }
                    
                    // When mTbType converts to 0, column 1 is queried as column 3; for example
                    // mTbType "0" with nColumnID 1 sends @i_iColumnIntID = 3, while any other
                    // column passes through unchanged.
                    if (UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe(mTbType) == 0)
                    {
                        if (nColumnID == 1)
                        {
                            nColumnID = 3;
                        }
                    }
            
                    // The parameters are concatenated straight into the EXEC text, so mTbType,
                    // GroupingID and g_sFirstLevelIndexList must already be in valid SQL literal
                    // form.
                    string sQuery = "EXEC [dbo].[USP_TB_Bin_GetTotalGroupBalanceByColumnID] "
                                    + " @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID + " "
                                    + ",@i_iTrialBalanceTypeIntID =" + mTbType + " "
                                    + ",@i_iGroupingListIntID = " + GroupingID + " "
                                    + ",@i_iColumnIntID = " + nColumnID + " "
                                    + ",@i_cFilterByFirstLevelIndexFlg = T "
                                    + " ,@i_sFirstLevelIndexList = " + g_sFirstLevelIndexList;
            
                    System.Data.DataSet objSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCIForNesting(sQuery);
                    // Only the first row's Balance is read; an empty result or a DBNull balance
                    // leaves dblBalance at 0.
                    if (objSet.Tables[0].Rows.Count > 0)
                    {
                        if (!System.Convert.IsDBNull(objSet.Tables[0].Rows[0]["Balance"]))
                        {
                            dblBalance = System.Convert.ToDouble(objSet.Tables[0].Rows[0]["Balance"]);
                        }
                    }
                    objSet = null;
                }
                catch (System.Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                }
        
                return dblBalance;
            }
            catch (System.Exception exc)
            {
                // Errors outside the inner catch go to the exception-handling aspect and are
                // rethrown to the caller.
                PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.a501.OnException(new MethodExecutionArgs(null, null) { Exception = exc });
                throw;
            }
        }        
        #endregion        
        
        /// <summary>
        /// Always returns null; its effect is the sheet change and the advanced RowB, which ends
        /// one past the last row used.
        /// </summary>
        private object InsertBlankRow(string sRowCodePrefix, global::Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB, bool bAppendCode = true, int nUnderline = 0, bool bHideRow = false)
        {
            // Begin of VB6 On Error Block
            try
            {
                bool bIncrementRow = false;
                string sRowCode = string.Empty;
                global::Microsoft.Office.Interop.Excel.Range Range;

                // With bAppendCode the code gets "_B", so prefix "X" becomes "X_B"; otherwise the
                // prefix is used as is.
                if (bAppendCode)
                {
                    sRowCode = sRowCodePrefix + "_B";
                }
                else
                {
                    sRowCode = sRowCodePrefix;
                }
                
                int nRowsAdded = InsertOldRow(Sheet4, ref RowB, sRowCode);
                // One or more rows from InsertOldRow are kept as they are, and bIncrementRow stays
                // false for FillInRowFormat.
                if (nRowsAdded >= 1)
                {
                }
                else
                {
                    // Inserting shifts the old row RowB down, so Rows[RowB] is fetched again to
                    // reach the new empty row before clearing its formats.
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                    Range.Insert();
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                    Range.ClearFormats();
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 1];
                    Range.Value2 = sRowCode;
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 3];
                    Range.Value2 = "G6";
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 5];
                    Range.Interior.SetColorIndexSafely(Microsoft.Office.Interop.Excel.Constants.xlNone);
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 6];
                    Range.Interior.SetColorIndexSafely(Microsoft.Office.Interop.Excel.Constants.xlNone);
                    // Marks the row as freshly inserted for FillInRowFormat and counts it so RowB
                    // moves past it.
                    bIncrementRow = true;
                    nRowsAdded = 1;
                }
                
                FillInRowFormat(Sheet4, RowB, bIncrementRow, nUnderline);
                Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                // Visibility is set on row RowB only; when InsertOldRow added several rows, the
                // rows after it keep their state.
                Range.Hidden = bHideRow;
                
                // Example: with RowB 10 and no rows from InsertOldRow, a row coded "X_B" is
                // created at row 10 and RowB becomes 11.
                RowB = (RowB + nRowsAdded);
                return null;
            }
            catch (System.Exception exc)
            {
                PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.a502.OnException(new MethodExecutionArgs(null, null) { Exception = exc });
                throw;
            }
        }
        
        /// <summary>
        /// Returns "NI2" when the row is placed, or an empty string after a caught failure, in
        /// which case RowB may not have been advanced.
        /// </summary>
        private string InsertNI2Row(Microsoft.Office.Interop.Excel.Worksheet Sheet4, ref int RowB)
        {

            // Begin of VB6 On Error Block            
            try
            {
                string retVal = string.Empty;
        
                try
                {
                    string sRowCode = string.Empty;
                    int nRowsAdded = 0;
                    bool bIncrementRow = false;
                    global::Microsoft.Office.Interop.Excel.Range Range;
            
                    sRowCode = "NI2";
            
                    nRowsAdded = InsertOldRow(Sheet4, ref RowB, sRowCode);
                    if (nRowsAdded >= 1)
                    {
                    }
                    else
                    {
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                        Range.Insert();
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                        Range.ClearFormats();
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                        // The fresh row is set bold, tagged "G10" in column 3, and has columns 5
                        // and 6 left-aligned and given interior color index 37.
                        Range.Font.SetBoldSafely(true);
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 1];
                        Range.Value2 = sRowCode;
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 3];
                        Range.Value2 = "G10";
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 5];
                        Range.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 6];
                        Range.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 5];
                        Range.Interior.SetColorIndexSafely(37);
                        Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 6];
                        Range.Interior.SetColorIndexSafely(37);
                        bIncrementRow = true;
                        nRowsAdded = 1;
                    }
                    
                    // The label is written after FillInNIRow, so "Net (Income) Loss" is the final
                    // content of column 6 whether the row was reused or inserted.
                    FillInNIRow(Sheet4, RowB, bIncrementRow, 0);
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Cells[RowB, 6];
                    Range.Value2 = "Net (Income) Loss";
                    bool bIncludeNetIncome = false;
                    string cAddIncomeNetPropName = "bIncludeNetIncome";
                    // The workbook property defaults to false, so the net income row stays hidden
                    // unless the workbook sets it true.
                    bIncludeNetIncome = LegacyReportsStaticFunctions.GetCDPropertyWithDefault(Sheet4.Application.ActiveWorkbook, cAddIncomeNetPropName, false);
                    
                    Range = (global::Microsoft.Office.Interop.Excel.Range)Sheet4.Rows[RowB];
                    Range.Hidden = !bIncludeNetIncome;
                    
                    RowB = (RowB + nRowsAdded);
                    retVal = sRowCode;
                }
                catch (System.Exception ex)
                {
                    // Failures are traced and shown to the user, not rethrown, so the report
                    // carries on with an empty return value.
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);                
                }
                return retVal;
            }
            catch (System.Exception exc)
            {
                PostSharp.ImplementationDetails_c1efbdb9.AspectSupport.a503.OnException(new MethodExecutionArgs(null, null) { Exception = exc });
                throw;
            }
        }
    }
}
