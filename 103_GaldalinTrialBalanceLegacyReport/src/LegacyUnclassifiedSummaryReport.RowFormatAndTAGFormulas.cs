/*
 * Formats and fills summary rows on the fourth worksheet of the Excel workbook for the
 * unclassified summary trial balance report. Each row routine walks HeaderCollection, skips the
 * account and description columns, and hands each remaining column to ProcessRowFormat for number
 * format, alignment and borders according to its column type. The total-all-group row also gets
 * variance formulas translated from the header's formula, blank reference cells, and, for columns
 * whose header name is a number, a total computed by CalculateTAG. CalculateTAG resolves a column
 * through g_oMatrixSheet4Dictionary into a tree of summed columns via CalcTAGFormula, whose leaves
 * are balances read from the database by CalcTAGQueryValue.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.ValidationRuleGeneration;
using Galdalin.CommonLibrary.WinUI;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.TrialBalance.LegacyReports.Enums;
using Galdalin.TrialBalance.BL.Builders;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Login;
using Galdalin.TrialBalance.Data.Model;

namespace Galdalin.TrialBalance.LegacyReports
{
    /// <summary>
    /// Legacy trial balance report "Unclassified summary".
    /// </summary>
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Applies the report's date format to row 3, column 6 (cell F3) of the fourth sheet; Excel
        /// sheet indexes start at 1.
        /// </summary>
        public void SetDateFormat(_Application myApp)
        {
            ((Range)((Worksheet)myApp.Sheets[4]).Cells[3, 6]).NumberFormat = m_sDateFormat;
        }

        /// <summary>
        /// Formats one row, iRowEnd, without writing any values, and always returns null.
        /// </summary>
        object FillInRowFormat(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType eCellType = DbColumnType.Undefined;
            int nCol = 0;
            string sHeaderCellData = string.Empty;

            for (int i = 1; i <= this.HeaderCollection.Count; i++)
            {
                sHeaderCellData = ((CellInfo)this.HeaderCollection[i - 1]).Name;

                // Headers named ACCOUNT or DESCRIPTION in any letter case are text columns and are
                // left unformatted here.
                if ((!sHeaderCellData.ToUpper().Equals("ACCOUNT")) && (!sHeaderCellData.ToUpper().Equals("DESCRIPTION")))
                {
                    nCol = ((CellInfo)this.HeaderCollection[i - 1]).Column;
                    eCellType = (DbColumnType)((CellInfo)this.HeaderCollection[i - 1]).ColumnType;
                    Double nQueryData = 0;

                    if (eCellType == DbColumnType.VarianceColumnType)
                    {
                        // nUnderline is not passed here, so ProcessRowFormat uses its default of 0
                        // and variance cells get no border.
                        ProcessRowFormat(Sheet4, iRowEnd, ref nCol, (CellInfo)this.HeaderCollection[i - 1], bApplyFormat);
                    }
                    else if (eCellType == DbColumnType.WpRefColumnType)
                    {
                        // Reference columns and, below, columns whose header name parses as a
                        // number in the current culture (such as "12") take the requested
                        // underline style.
                        ProcessRowFormat(Sheet4, iRowEnd, ref nCol, (CellInfo)this.HeaderCollection[i - 1], bApplyFormat, nUnderline);
                    }
                    else if (Double.TryParse(sHeaderCellData, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out nQueryData))
                    {
                        ProcessRowFormat(Sheet4, iRowEnd, ref nCol, (CellInfo)this.HeaderCollection[i - 1], bApplyFormat, nUnderline);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fills the net income row column by column; the per-column work is done in
        /// FillInNetIncomeRowExtracted, and the method always returns null.
        /// </summary>
        object FillInNIRow(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType eCellType = DbColumnType.Undefined;
            int nCol = 0;
            string sHeaderCellData = string.Empty;
            string sFormula = string.Empty, sAmount = string.Empty;
            string sDateCurrentStart = string.Empty, sDateCurrentEnd = string.Empty;
            Double nQueryValue = 0, nValue = 0, nBalance = 0;
            int nGroupStartRow = 0;

            // The row being filled is passed on as the group start row.
            nGroupStartRow = iRowEnd;

            for (int i = 1; i <= this.HeaderCollection.Count; i++)
            {
                sHeaderCellData = ((CellInfo)this.HeaderCollection[i - 1]).Name;

                if ((!sHeaderCellData.ToUpper().Equals("ACCOUNT")) && (!sHeaderCellData.ToUpper().Equals("DESCRIPTION")))
                {
                    nCol = ((CellInfo)this.HeaderCollection[i - 1]).Column;
                    eCellType = (DbColumnType)((CellInfo)this.HeaderCollection[i - 1]).ColumnType;
                    // The balance is reset for each column, while the formula, date, amount and
                    // value variables are passed by ref and carry over from one column to the
                    // next.
                    nBalance = 0;

                    // i is passed as the 1-based header position, one more than its index in
                    // HeaderCollection.
                    FillInNetIncomeRowExtracted(Sheet4, bApplyFormat, nUnderline, eCellType, ref nCol, ref sFormula, sHeaderCellData, ref sDateCurrentStart, ref sDateCurrentEnd, ref sAmount,
                                                ref nQueryValue, ref nValue,
                                                nGroupStartRow, i, ref nBalance, GroupingID);
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the number format, alignment and borders of one cell, chosen from the header's
        /// column type and name; bApplyFormat and eShowZeroOrBlank do not affect the result.
        /// </summary>
        protected override void ProcessRowFormat(Worksheet sheet, int iRow, ref int iColumn, CellInfo oHeaderCell, bool bApplyFormat, int nUnderline = 0, FormatShowZeroOrBlank eShowZeroOrBlank = FormatShowZeroOrBlank.ShowZero)
        {
            string sDataType;
            string sFormula;
            // The column is taken from the header cell, overwriting the caller's value, and is
            // returned through ref.
            iColumn = oHeaderCell.Column;
            int nCellType = oHeaderCell.ColumnType;

            sDataType = oHeaderCell.Name;
            sFormula = oHeaderCell.Formula;

            Range oRange;

            oRange = (Range)sheet.Cells[iRow, iColumn];

            double nQueryData = 0;

            // Percent-difference columns show a percentage only when their formula contains PDIFF;
            // otherwise they get the same two-decimal format as amounts, with red negatives in
            // parentheses.
            if (nCellType == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.PdiffColumnType)
            {
                if (sFormula.IndexOf("PDIFF") >= 0)
                {
                    oRange.NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                }
                else
                {
                    // French Canada gets a variant of the amount format that also defines the zero
                    // and text sections.
                    if (Localizer.IsFrenchCanada)
                    {
                        oRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    }
                    else
                    {
                        oRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                    }
                }
            }
            else if (nCellType == (int)Galdalin.TrialBalance.LegacyReports.Enums.DbColumnType.WpRefColumnType)
            {
                // Reference cells hold text, so "@" keeps Excel from converting entries, and they
                // are right-aligned to line up with the amounts.
                oRange.NumberFormat = "@";
                oRange.HorizontalAlignment = Constants.xlRight;

                // Underline codes: 1 is a thin bottom line, 2 a thick double bottom line, 3 thin
                // lines above and below, 4 a thin top line; any other value draws no border.
                if (nUnderline == 1)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 2)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 3)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 4)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
                }
            }
            else if (Double.TryParse(sDataType, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out nQueryData))
            {
                // Reached only when the header name parses as a number, for example "5"; other
                // column types fall through and the cell stays unformatted.
                if (Localizer.IsFrenchCanada)
                {
                    oRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                }
                else
                {
                    oRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                }

                // The borders below follow the same underline codes as the reference column branch
                // above.
                oRange.HorizontalAlignment = Constants.xlRight;

                if (nUnderline == 1)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 2)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 3)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 4)
                {
                    oRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
                }
            }
        }

        /// <summary>
        /// Moves the row whose first column holds sRowCode so that it sits at RowB, returning the
        /// count of rows moved, or 0 when the code is not found or the move fails.
        /// </summary>
        int InsertOldRow(Worksheet Sheet4, ref int RowB, string sRowCode)
        {
            int nCount = 0;

            try
            {
                //Look where sRowCode is
                Range rChk;
                // Searches column 1 of the sheet for the row code.
                rChk = LegacyReportsStaticFunctions.FindRowInColumn1(Sheet4, 1, sRowCode);
                if (rChk == null)
                {
                    return nCount;
                }

                // A row already at the target position needs no move, so 1 is returned and RowB is
                // left unchanged.
                if (rChk.Row == RowB)
                {
                    return 1;
                }

                //Found source row
                rChk = (Range)Sheet4.Rows[rChk.Row];

                // The whole source row is cut, so the insert below inserts the cut row at RowB and
                // shifts the rows beneath it down.
                rChk.Cut();

                //Insert new row and paste
                ((Range)Sheet4.Rows[RowB]).Insert(XlInsertShiftDirection.xlShiftDown);

                // RowB is updated through ref to the row that rChk reports after the insert, and
                // the count comes from the rows in that range.
                RowB = rChk.Row;
                nCount = rChk.Rows.Count;
            }
            catch (Exception ex)
            {
                // Errors are only traced, so the caller receives the count set so far, which is 0
                // unless the move completed.
                GaldalinTrace.WriteException(ex);
            }

            return nCount;
        }

        /// <summary>
        /// Fills the total row for all groups: it formats each value column and also writes its
        /// content, and always returns null.
        /// </summary>
        object FillInTotalAllGroup(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType eCellType = DbColumnType.Undefined;
            int nCol = 0;
            string sFormula = string.Empty;
            string sHeaderCellData = string.Empty;

            for (int i = 1; i <= this.HeaderCollection.Count; i++)
            {
                sHeaderCellData = ((CellInfo)this.HeaderCollection[i - 1]).Name;

                if ((!sHeaderCellData.ToUpper().Equals("ACCOUNT")) && (!sHeaderCellData.ToUpper().Equals("DESCRIPTION")))
                {
                    nCol = ((CellInfo)this.HeaderCollection[i - 1]).Column;
                    eCellType = (DbColumnType)((CellInfo)this.HeaderCollection[i - 1]).ColumnType;
                    Double nQueryData = 0;

                    if (eCellType == DbColumnType.VarianceColumnType)
                    {
                        ProcessRowFormat(Sheet4, iRowEnd, ref nCol, (CellInfo)this.HeaderCollection[i - 1], bApplyFormat);
                        // The variance formula stored in the header is converted to an Excel
                        // formula for this row and column.
                        sFormula = ((CellInfo)this.HeaderCollection[i - 1]).Formula;
                        ((Range)Sheet4.Cells[iRowEnd, nCol]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRowEnd, nCol, sFormula);
                    }
                    else if (eCellType == DbColumnType.WpRefColumnType)
                    {
                        // Reference cells are formatted and then emptied on the total row.
                        ProcessRowFormat(Sheet4, iRowEnd, ref nCol, (CellInfo)this.HeaderCollection[i - 1], bApplyFormat, nUnderline);
                        ((Range)Sheet4.Cells[iRowEnd, nCol]).Formula = string.Empty;
                    }
                    else if (Double.TryParse(sHeaderCellData, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out nQueryData))
                    {
                        // The header name is converted to a column ID, for example "7" to 7, and
                        // the cell receives the computed number, not a live formula.
                        ProcessRowFormat(Sheet4, iRowEnd, ref nCol, (CellInfo)this.HeaderCollection[i - 1], bApplyFormat, nUnderline);
                        ((Range)Sheet4.Cells[iRowEnd, nCol]).Formula = CalculateTAG(GaldalinConvert.ToInt32(sHeaderCellData));
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the total for a header column, or 0 when no matrix is loaded or when anything
        /// fails.
        /// </summary>
        double CalculateTAG(int iCurrentHeader)
        {
            double functionReturnValue = 0;
            int iFirstSumHeader = 0;
            int iSecondSumHeader = 0;
            try
            {
                if (g_oMatrixSheet4Dictionary == null)
                {
                    return functionReturnValue;
                }

                // A header missing from the matrix keeps both sum headers at 0, which makes
                // CalcTAGFormula read the column's own balance.
                if (g_oMatrixSheet4Dictionary.Contains(iCurrentHeader))
                {
                    iFirstSumHeader = GetMatrixSheet4FirstSum(iCurrentHeader);
                    iSecondSumHeader = GetMatrixSheet4SecondSum(iCurrentHeader);
                }
                functionReturnValue = CalcTAGFormula(iCurrentHeader, iFirstSumHeader, iSecondSumHeader);
            }
            catch (Exception exc)
            {
                // Errors thrown in CalcTAGFormula land here, so the user sees an error message and
                // the cell receives 0.
                GaldalinTrace.WriteException(exc);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                functionReturnValue = 0;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Sums a column recursively: a column whose two sum headers are both 0 is a leaf and gives
        /// its queried balance; otherwise the result is the total of its two sum columns.
        /// </summary>
        double CalcTAGFormula(int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader)
        {
            double functionReturnValue = 0;
            int gFirstSumHeader;
            int gSecondSumHeader;
            try
            {
                // Example: column 10 with sum headers 4 and 6, where the lookups for 4 and 6 each
                // return 0 and 0, gives balance(4) + balance(6).
                if (iFirstSumHeader == 0 && iSecondSumHeader == 0)
                {
                    //let's get balance for that column
                    functionReturnValue = CalcTAGQueryValue(iCurrentHeader);
                }
                else
                {
                    // The sum headers of the first operand are looked up before recursing into it.
                    gFirstSumHeader = GetMatrixSheet4FirstSum(iFirstSumHeader);
                    gSecondSumHeader = GetMatrixSheet4SecondSum(iFirstSumHeader);
                    // The second operand is expanded the same way, so nested totals resolve down
                    // to their leaf columns.
                    functionReturnValue = CalcTAGFormula(iFirstSumHeader, gFirstSumHeader, gSecondSumHeader) + CalcTAGFormula(iSecondSumHeader, GetMatrixSheet4FirstSum(iSecondSumHeader), GetMatrixSheet4SecondSum(iSecondSumHeader));
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // The exception is traced and rethrown so that CalculateTAG can report it once.
                throw;
            }
            return functionReturnValue;
        }

        /// <summary>
        /// Reads the total group balance for one column from the database, returning 0 for column
        /// 0, for an empty result, for a null Balance or on error.
        /// </summary>
        double CalcTAGQueryValue(int nColumnID)
        {
            double functionReturnValue = 0;
            string strSQL;
            System.Data.DataSet myDataSet;
            try
            {
                if (nColumnID == 0)
                {
                    return functionReturnValue;
                }

                // When the trial balance type parses to 0, column ID 1 is queried as column 3
                // instead.
                if (UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe(mTbType) == 0)
                {
                    if (nColumnID == 1)
                    {
                        nColumnID = 3;
                    }
                }

                // The stored procedure call carries the trial balance, its type, the grouping, the
                // column and the first-level index list, with first-level filtering set to T.
                strSQL = "EXEC [dbo].[USP_TB_Bin_GetTotalGroupBalanceByColumnID]  @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID.ToString();
                strSQL += " ,@i_iTrialBalanceTypeIntID =" + mTbType;
                strSQL += " ,@i_iGroupingListIntID = " + GroupingID.ToString();
                strSQL += " ,@i_iColumnIntID = " + nColumnID.ToString();
                strSQL += " ,@i_cFilterByFirstLevelIndexFlg = T ";
                strSQL += " ,@i_sFirstLevelIndexList = " + g_sFirstLevelIndexList;

                myDataSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCIForNesting(strSQL);

                // Only the Balance of the first returned row is used.
                if (myDataSet.Tables[0].Rows.Count > 0)
                {
                    if (!Convert.IsDBNull(myDataSet.Tables[0].Rows[0]["Balance"]))
                    {
                        functionReturnValue = Convert.ToDouble(myDataSet.Tables[0].Rows[0]["Balance"]);
                    }
                }
                myDataSet = null;
            }
            catch (Exception exc)
            {
                // Errors are only traced, so the method returns 0 and the total continues with
                // that value.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return functionReturnValue;
        }
    }
}
