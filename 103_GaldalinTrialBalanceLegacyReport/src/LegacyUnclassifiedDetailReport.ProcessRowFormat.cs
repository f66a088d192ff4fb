/*
 * Formats and fills rows of an Excel worksheet for the unclassified detail report.
 * ProcessRowFormat styles one cell according to its header cell's column type. InsertBlankRow,
 * with the help of InsertOldRow, puts a row identified by a code in column 1 at the row pointer
 * RowB, then advances that pointer, which is passed by reference so successive calls stack rows
 * downward. FillInTotalAllGroup walks HeaderCollection and writes one total row. For numeric-named
 * columns CalculateTAG expands sums through g_oMatrixSheet4Dictionary via CalcTAGFormula down to
 * stored-procedure lookups in CalcTAGQueryValue.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Strings;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports.Enums;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.DB.ADO;
using UpgradeHelpers.VB6.Utils;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        protected override void ProcessRowFormat(Worksheet sheet, int iRow, ref int iColumn, CellInfo oHeaderCell, bool bApplyFormat, int nUnderline = 0, FormatShowZeroOrBlank eShowZeroOrBlank = FormatShowZeroOrBlank.ShowZero)
        {
            //Set up temporary variables to hold the name and formula of the header cell.
            string sHeaderCellName = oHeaderCell.Name;
            string sHeaderCellFormula = oHeaderCell.Formula;
            // Whatever column the caller passed is overwritten by the header's column, and because
            // the parameter is by reference the caller gets that column back.
            iColumn = oHeaderCell.Column;
            int nColumnType = (int) oHeaderCell.ColumnType;

            Range rngCell = sheet.Cells[iRow, iColumn];
            if (nColumnType == (int) DbColumnType.VarianceColumnType)
            {
                // The match is case-sensitive. A formula containing "PDIFF" gets a percentage
                // format, so 0.1234 shows as 12.34% and negatives show red in parentheses. Any
                // other variance formula gets two decimals with red parenthesised negatives. This
                // branch adds no borders whatever nUnderline is.
                rngCell.NumberFormat = sHeaderCellFormula.IndexOf("PDIFF") >= 0 ? "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@" : "#,##0.00_);[Red](#,##0.00)";
            }
            else if (nColumnType == (int) DbColumnType.WpRefColumnType)
            {
                // Text format keeps work-paper references exactly as written instead of letting
                // Excel turn them into numbers or dates.
                rngCell.NumberFormat = "@";
                rngCell.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;

                // The underline code selects the border: a thin bottom edge, a double bottom edge,
                // thin top and bottom edges, or (for Underline) a thin top edge only. Any other
                // value, such as 0, adds nothing, and existing borders are not removed.
                if (nUnderline == (int) CellBorderLine.BottomBorder)
                {
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle =
                        XlLineStyle.xlContinuous;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex =
                        Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                }
                else if (nUnderline == (int) CellBorderLine.DoubleBottomBorder)
                {
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle =
                        XlLineStyle.xlDouble;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].Weight =
                        XlBorderWeight.xlThick;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex =
                        Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                }
                else if (nUnderline == (int) CellBorderLine.TopBottomBorder)
                {
                    rngCell.Borders[XlBordersIndex.xlEdgeTop].LineStyle =
                        XlLineStyle.xlContinuous;
                    rngCell.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    rngCell.Borders[XlBordersIndex.xlEdgeTop].ColorIndex =
                        Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle =
                        XlLineStyle.xlContinuous;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].Weight =
                        XlBorderWeight.xlThin;
                    rngCell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex =
                        Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                }
                else if (nUnderline == (int) CellBorderLine.Underline)
                {
                    rngCell.Borders[XlBordersIndex.xlEdgeTop].LineStyle =
                        XlLineStyle.xlContinuous;
                    rngCell.Borders[XlBordersIndex.xlEdgeTop].Weight =
                        XlBorderWeight.xlThin;
                    rngCell.Borders[XlBordersIndex.xlEdgeTop].ColorIndex =
                        Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                }
            }
            else
            {
                double dValue = 0;
                // Only headers whose name parses as a number in the current culture are formatted
                // here. NumberStyles.Any also accepts separators, signs, parentheses and currency
                // symbols. A name like "ACCOUNT" fails the parse and leaves the cell untouched.
                if (double.TryParse(sHeaderCellName, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dValue))
                {
                    // Numeric columns take the class's regional number format and right alignment,
                    // then the same border choices as work-paper reference cells.
                    rngCell.NumberFormat = mCON_RegionalNumberFormat;
                    rngCell.HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
                    if (nUnderline == (int) CellBorderLine.BottomBorder)
                    {
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle =
                            XlLineStyle.xlContinuous;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].Weight =
                            XlBorderWeight.xlThin;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex =
                            Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                    }
                    else if (nUnderline == (int) CellBorderLine.DoubleBottomBorder)
                    {
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle =
                            XlLineStyle.xlDouble;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].Weight =
                            XlBorderWeight.xlThick;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex =
                            Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                    }
                    else if (nUnderline == (int) CellBorderLine.TopBottomBorder)
                    {
                        rngCell.Borders[XlBordersIndex.xlEdgeTop].LineStyle =
                            XlLineStyle.xlContinuous;
                        rngCell.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                        rngCell.Borders[XlBordersIndex.xlEdgeTop].ColorIndex =
                            Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].LineStyle =
                            XlLineStyle.xlContinuous;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].Weight =
                            XlBorderWeight.xlThin;
                        rngCell.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex =
                            Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                    }
                    else if (nUnderline == (int) CellBorderLine.Underline)
                    {
                        rngCell.Borders[XlBordersIndex.xlEdgeTop].LineStyle =
                            XlLineStyle.xlContinuous;
                        rngCell.Borders[XlBordersIndex.xlEdgeTop].Weight =
                            XlBorderWeight.xlThin;
                        rngCell.Borders[XlBordersIndex.xlEdgeTop].ColorIndex =
                            Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
                    }
                }
            }
        }

        /// <summary>
        /// Looks for the row whose column 1 holds sRowCode and moves it to RowB. It returns the
        /// number of rows now at RowB, or 0 when none was placed, which tells InsertBlankRow to
        /// create a new row.
        /// </summary>
        private int InsertOldRow(Worksheet Sheet4, ref int RowB, string sRowCode)
        {
            var iRowCount = 0;
            try
            {
                Range foundCell = LegacyReportsStaticFunctions.FindRowInColumn1(Sheet4, 1, sRowCode);
                if (foundCell == null)
                {
                    return iRowCount;
                }
                
                if (foundCell.Row == RowB)
                {
                    // The row is already in place, so nothing moves and the caller advances by
                    // one.
                    return 1;
                }
                
                foundCell = Sheet4.Rows[foundCell.Row, Type.Missing];
                // Cut followed by Insert at RowB moves the whole row there and shifts the rows
                // below down. Nothing may use the clipboard between these two calls.
                foundCell.Cut(Type.Missing);
                Sheet4.Rows[RowB, Type.Missing].Insert(XlInsertShiftDirection.xlShiftDown);
                // RowB is reset from the moved range and its row count is returned, so the caller
                // can step past it.
                RowB = foundCell.Row;
                iRowCount = foundCell.Rows.Count;
            }
            catch (Exception e)
            {
                // A failure is only traced. The count returned is 0 unless the move had completed,
                // so the caller then falls back to inserting a new row.
                GaldalinTrace.WriteException(e);
            }
            return iRowCount;
        }

        /// <summary>
        /// Writes the totals into row iRowEnd, one header column at a time, and skips the Account
        /// and Description columns. The result is always null.
        /// </summary>
        private object FillInTotalAllGroup(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            string sFormula = string.Empty;
            string sName = string.Empty;
            int iColumn;
            int i = iRowEnd;
            for (int iHeaderColl = 1; iHeaderColl <= HeaderCollection.Count; iHeaderColl++)
            {
                sName = ((CellInfo) HeaderCollection[iHeaderColl - 1]).Name;
                // ToUpper makes the skip case-insensitive, so "Account" is skipped as well.
                if (!(sName.ToUpper() == "ACCOUNT" | sName.ToUpper() == "DESCRIPTION"))
                {
                    iColumn = ((CellInfo) HeaderCollection[iHeaderColl - 1]).Column;
                    DbColumnType iColumnType = (DbColumnType)((CellInfo) HeaderCollection[iHeaderColl - 1]).ColumnType;
                    double dDummy = 0;
                    if (iColumnType == DbColumnType.VarianceColumnType)
                    {
                        // Variance cells are formatted without borders, then receive their header
                        // formula translated for this row and column by EPFormulaToExcelFormula.
                        ProcessRowFormat(Sheet4, i, iColumn: ref iColumn,
                            oHeaderCell: (CellInfo) HeaderCollection[iHeaderColl - 1], bApplyFormat, nUnderline: 0,
                            eShowZeroOrBlank: FormatShowZeroOrBlank.ShowZero);
                        sFormula = ((CellInfo) HeaderCollection[iHeaderColl - 1]).Formula;
                        Sheet4.Cells[i, iColumn].Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(i, iColumn,
                            sFormula);
                    }
                    else if (iColumnType == DbColumnType.WpRefColumnType)
                    {
                        ProcessRowFormat(Sheet4, i, iColumn: ref iColumn,
                            oHeaderCell: (CellInfo) HeaderCollection[iHeaderColl - 1], bApplyFormat, nUnderline,
                            eShowZeroOrBlank: FormatShowZeroOrBlank.ShowZero);
                        // Work-paper reference cells are formatted and underlined, but their
                        // content is cleared in the total row.
                        Sheet4.Cells[i, iColumn].Formula = string.Empty;
                    }
                    else if (double.TryParse(sName, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dDummy))
                    {
                        ProcessRowFormat(Sheet4, i, iColumn: ref iColumn,
                            oHeaderCell: (CellInfo) HeaderCollection[iHeaderColl - 1], bApplyFormat, nUnderline,
                            eShowZeroOrBlank: FormatShowZeroOrBlank.ShowZero);
                        // The header name is the column ID. For a header named "3",
                        // CalculateTAG(3) is computed and the resulting number is written into the
                        // cell as a constant, not as a live formula. Columns that match none of
                        // the three cases stay as they are.
                        Sheet4.Cells[i, iColumn].Formula = CalculateTAG(GaldalinConvert.ToInt32(sName));
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the total for one column ID, or 0 when no matrix dictionary exists or anything
        /// fails.
        /// </summary>
        private double CalculateTAG(int iCurrentHeader)
        {
            double CalculateTagRet = 0;
            try
            {
                int iFirstSumHeader = 0;
                int iSecondSumHeader = 0;

                if (g_oMatrixSheet4Dictionary == null)
                {
                    return 0;
                }

                // A header absent from the matrix keeps both sum headers at 0, which makes
                // CalcTAGFormula query the database directly for it.
                if (g_oMatrixSheet4Dictionary.Contains(iCurrentHeader))
                {
                    iFirstSumHeader = this.GetMatrixSheet4FirstSum(iCurrentHeader);
                    iSecondSumHeader = this.GetMatrixSheet4SecondSum(iCurrentHeader);
                }
                CalculateTagRet = this.CalcTAGFormula(iCurrentHeader, iFirstSumHeader, iSecondSumHeader);
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // CalcTAGFormula rethrows, so an error at any depth of the recursion surfaces here
                // once as a message box, and the total becomes 0.
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
                CalculateTagRet = 0;
            }

            return CalculateTagRet;
        }

        /// <summary>
        /// Computes a column's total. A column with no sum headers is read from the database;
        /// otherwise its total is the sum of the recursive totals of its two sum headers.
        /// </summary>
        private double CalcTAGFormula(int iCurrentHeader, int iFirstSumHeader, int iSecondSumHeader)
        {
            double CalcTAGFormulaRet = 0;
            try
            {
                if (iFirstSumHeader == 0 && iSecondSumHeader == 0)
                {
                    CalcTAGFormulaRet = CalcTAGQueryValue(iCurrentHeader);
                }
                else
                {
                    // The first sum header's own components are looked up before the recursive
                    // call. The second header's components are looked up inline in the same
                    // expression.
                    int iSecondFirstSumHeader = this.GetMatrixSheet4FirstSum(iFirstSumHeader);
                    int iSecondSecondSumHeader = this.GetMatrixSheet4SecondSum(iFirstSumHeader);
                    // Both sum headers are expanded again through the matrix. For example, if A
                    // is the sum of B and C, and B is the sum of D and E, then A = (D + E) + C. A
                    // cycle in the matrix would recurse without end.
                    CalcTAGFormulaRet = this.CalcTAGFormula(iFirstSumHeader, iSecondFirstSumHeader, iSecondSecondSumHeader) + this.CalcTAGFormula(iSecondSumHeader, this.GetMatrixSheet4FirstSum(iSecondSumHeader), this.GetMatrixSheet4SecondSum(iSecondSumHeader));
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Each recursion level traces the exception before rethrowing, so a deep failure
                // appears in the trace once per level.
                throw;
            }
            
            return CalcTAGFormulaRet;
        }
        
        /// <summary>
        /// Asks the database for the grouped balance of one column. A failed query is only traced
        /// and yields 0, so it never reaches CalculateTAG's message box.
        /// </summary>
        private double CalcTAGQueryValue(int nColumnID)
        {
            double CalcTAGQueryValueRet = 0;
            try
            {
                // Column ID 0 stands for "no column" and contributes 0 without a query.
                if (nColumnID == 0)
                {
                    return 0;
                }

                // For a preadjusted trial balance, the current-period column is read as the
                // current-adjusted column instead. Other columns are passed through unchanged.
                if (StringsHelper.ToDoubleSafe(mTbType) == (double) TbType.TbTypePreadjusted)
                {
                    if (nColumnID == (int) ExWpRefType.ExWpRefTypeCurrent)
                    {
                        nColumnID = (int) ExWpRefType.ExWpRefTypeCurrentAdjusted;
                    }
                }
                // The call passes the trial balance ID, the trial balance type, the grouping, the
                // column ID, the filter flag "T" and the first-level index list. All of them are
                // concatenated into the statement text as they stand.
                string strSQL = "EXEC [dbo].[USP_TB_Bin_GetTotalGroupBalanceByColumnID] "
                                + " @i_iTrialBalanceIntID = " + LegacyReportsGlobalVariables.gTrialBalanceIntID +
                                " " +
                                ",@i_iTrialBalanceTypeIntID =" + mTbType + " " +
                                ",@i_iGroupingListIntID = " + GroupingID + " " +
                                ",@i_iColumnIntID = " + nColumnID + " " +
                                ",@i_cFilterByFirstLevelIndexFlg = " + "T" + " " +
                                " " +
                                ",@i_sFirstLevelIndexList = " + g_sFirstLevelIndexList + "";
                ADORecordSetHelper rsTotal = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(strSQL);
                // Only the first row's Balance is read. An empty result leaves the total at 0.
                if (!rsTotal.EOF)
                {
                    CalcTAGQueryValueRet = GlobalFunctions.GetDoubleFromDatabaseValue(rsTotal, "Balance");
                }
                rsTotal = null;
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
            }

            return CalcTAGQueryValueRet;
        }

        /// <summary>
        /// Places a row for the code at RowB and then advances RowB past it. An existing row with
        /// that code is moved there; otherwise a new row is inserted. For example, with RowB at 10
        /// and no existing row, a row is created at 10 and RowB becomes 11.
        /// </summary>
        private object InsertBlankRow(string sRowCodePrefix, Worksheet Sheet4, ref int RowB, bool bAppendCode = true,
            int nUnderline = 0, bool bHideRow = false)
        {
            bool bNewRow = false;
            string sRowCode = string.Empty;
            // The default "_B" suffix means repeated calls with the same prefix find and reuse the
            // same row through InsertOldRow.
            if (bAppendCode)
            {
                //  Not always are we going to insert the "_B" suffix, this controls that.
                sRowCode = sRowCodePrefix + "_B";
            }
            else
            {
                sRowCode = sRowCodePrefix;
            }
            int iRowCount = InsertOldRow(Sheet4, ref RowB, sRowCode);
            if (iRowCount <= 0)
            {
                //Set the format for all the cells in rows we add. It needs to clear
                // the earlier formats that have been copied from the first row of the 
                // page.
                Sheet4.Rows[RowB, Type.Missing].Insert(Type.Missing, Type.Missing);
                Sheet4.Rows[RowB, Type.Missing].ClearFormats();
                // Writing the code into column 1 lets a later call find this row with
                // InsertOldRow. Column 3 receives "G6", and the fill of columns 5 and 6 is
                // removed.
                Sheet4.Cells[RowB, 1].Value2 = sRowCode;
                Sheet4.Cells[RowB, 3].Value2 = "G6";
                ((Range) Sheet4.Cells[RowB, 5]).Interior.SetColorIndexSafely(Microsoft.Office.Interop.Excel.Constants.xlNone);
                ((Range) Sheet4.Cells[RowB, 6]).Interior.SetColorIndexSafely(Microsoft.Office.Interop.Excel.Constants.xlNone);
                bNewRow = true;
                iRowCount = 1;
            }
            // FillInRowFormat is told whether the row was just created, so it can distinguish a
            // fresh row from a reused one.
            FillInRowFormat(Sheet4, RowB, bNewRow, nUnderline);
            // hide the row
            Sheet4.Rows[RowB, Type.Missing].Hidden = bHideRow;
            // The hidden state is set on every call, so a reused row that was hidden is shown
            // again when bHideRow is false. RowB then moves by the number of rows placed, which is
            // at least 1 on this path.
            RowB = RowB + iRowCount;
            return null;
        }
    }
}
