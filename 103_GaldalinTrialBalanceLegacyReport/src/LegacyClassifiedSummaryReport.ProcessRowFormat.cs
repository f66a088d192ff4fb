/*
 * Formats and fills single summary rows of the classified summary worksheet through Excel interop.
 * Each Fill method walks the header collection in order and skips the account and description
 * columns. It picks a treatment from each header's column type, or from whether the header name
 * parses as a number. ProcessRowFormat then gives the one cell at that row and column its number
 * format, right alignment and border code. FillInSumRow and FillInTotalAllGroup then write a
 * formula into each formatted cell, while FillInNIRow hands every column to
 * FillInNetIncomeRowExtracted along with working values that carry over from one column to the
 * next.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    using Microsoft.Office.Interop.Excel;
    using System;
    using System.Globalization;
    using System.Linq;
    using Galdalin.CommonLibrary;
    using Galdalin.TrialBalance.DataAccess;
    using Galdalin.TrialBalance.Infrastructure;
    using Galdalin.TrialBalance.LegacyReports.Enums;

    /// <summary>
    /// Classified Summary and Detail Report
    /// </summary>
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        #region Methods

        /// <summary>
        /// Formats the single cell at iRow and the header's column. A header that is neither the
        /// percentage difference nor the WpRef type, and whose name does not parse as a number,
        /// leaves the cell untouched.
        /// </summary>
        protected override void ProcessRowFormat(Worksheet sheet, int iRow, ref int iColumn,
           CellInfo oHeaderCell, bool bApplyFormat, int nUnderline = 0,
           FormatShowZeroOrBlank eShowZeroOrBlank = FormatShowZeroOrBlank.ShowZero)
        {
            // The method leaves only when all three hold: the locale is not en-CA, the column is
            // not newly inserted, and bApplyFormat is false. For en-CA the && stops early and
            // IsNewlyInsertedColumn is not called; on the early return, iColumn keeps whatever
            // that call left in it.
            if (Localizer.Locale != "en-CA" && !IsNewlyInsertedColumn(sheet, ref iColumn) && !bApplyFormat) { return; }

            string sHeader = oHeaderCell.Name;
            string sFormula = oHeaderCell.Formula;
            // From here the cell is addressed by the header's own column, whatever the caller
            // passed in, and callers read this value back through ref.
            iColumn = oHeaderCell.Column;
            int nHeaderCelType = oHeaderCell.ColumnType;

            var oXlWrkShtRange = (Range)sheet.Cells[iRow, iColumn];
            double val = 0;

            if (nHeaderCelType == (int)DbColumnType.PercentageDifferenceColumnType)
            {
                // IndexOf is case-sensitive, so only an uppercase PDIFF selects the percent
                // format; with it 0.125 shows as 12.50% and -0.125 as (12.50%) in red.
                if ((sFormula.IndexOf("PDIFF") >= 0))
                {
                    oXlWrkShtRange.NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                }
                else
                {
                    // Other percentage difference formulas get a two-decimal number format, not a
                    // percent one: 1234.5 shows as 1,234.50 and -1234.5 as (1,234.50) in red. The
                    // French Canada format adds zero and text sections that the other format
                    // lacks.
                    if (Localizer.IsFrenchCanada)
                    {
                        oXlWrkShtRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                    }
                    else
                    {
                        oXlWrkShtRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                    }
                }
            }
            else if (nHeaderCelType == (int)DbColumnType.WpRefColumnType)
            {
                // The text format makes Excel keep an entered reference as typed rather than
                // convert it to a number or date.
                oXlWrkShtRange.NumberFormat = "@";

                oXlWrkShtRange.HorizontalAlignment = Constants.xlRight;
                // do the addition of the underline if requested...
                if (nUnderline == 1)
                {
                    // Underline codes: 1 draws a thin bottom border, 2 a double bottom border, 3
                    // thin top and bottom borders, and 4 a thin top border only. Any other value,
                    // including the default 0, adds no border.
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 2)
                {
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 3)
                {
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;

                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 4)
                {
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
                }
            }
            else if (double.TryParse(sHeader, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out val)) // Numeric column
            {
                // do the formatting as specified in the template with the 'sign'
                if (Localizer.IsFrenchCanada)
                {
                    // This branch is chosen by header name, not by ColumnType: a header named 12,
                    // or any name that parses as a number in the current culture, is formatted as
                    // an amount column.
                    oXlWrkShtRange.NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                }
                else
                {
                    oXlWrkShtRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                }

                oXlWrkShtRange.HorizontalAlignment = Constants.xlRight;
                // do the addition of the underline if requested...
                if (nUnderline == 1)
                {
                    // These are the same border codes as in the WpRef branch, so a change to one
                    // code has to be made in both blocks to keep the two column kinds matching.
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 2)
                {
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 3)
                {
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;

                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Constants.xlAutomatic;
                }
                else if (nUnderline == 4)
                {
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
                    oXlWrkShtRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Constants.xlAutomatic;
                }
            }
        }

        /// <summary>
        /// Applies formatting to row iRowEnd and writes no values. iCol runs from 1 to Count while
        /// headers are read at the zero-based index iCol - 1. The method always returns null.
        /// </summary>
        private object FillInRowFormat(Worksheet Sheet4,
                                                int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType nColumnType = DbColumnType.Undefined;
            int iColumn = 0;
            string strCell_Value = string.Empty;

            int iRowUnderlined = iRowEnd;

            for (int iCol = 1; iCol <= this.HeaderCollection.Count; iCol++)
            {
                strCell_Value = ((CellInfo)this.HeaderCollection[iCol - 1]).Name;

                // ToUpper makes the match case-insensitive, so Account or description are skipped
                // as well; these columns get no formatting from this loop.
                if (strCell_Value.ToUpper() == "ACCOUNT" || strCell_Value.ToUpper() == "DESCRIPTION") { continue; }

                iColumn = ((CellInfo)this.HeaderCollection[iCol - 1]).Column;
                nColumnType = (DbColumnType)((CellInfo)this.HeaderCollection[iCol - 1]).ColumnType;
                double val = 0;

                if (nColumnType == DbColumnType.VarianceColumnType)
                {
                    // Variance columns are passed without nUnderline, so they take the default 0
                    // and get no border.
                    ProcessRowFormat(Sheet4, iRowUnderlined, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat);
                }
                else if (nColumnType == DbColumnType.WpRefColumnType)
                {
                    ProcessRowFormat(Sheet4, iRowUnderlined,
                            ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat, nUnderline);
                }
                else if (double.TryParse(strCell_Value, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out val))
                {
                    // The test matches the one ProcessRowFormat makes on the same header name, so
                    // a column picked here is also formatted there.
                    ProcessRowFormat(Sheet4, iRowUnderlined, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat, nUnderline);
                }
            }
            return null;
        }

        /// <summary>
        /// Builds the net income row by handing each column except account and description to
        /// FillInNetIncomeRowExtracted. The working variables are declared once, outside the loop,
        /// and passed by ref. Whatever one column's call leaves in sCl, sRange, sTagValue, nVal,
        /// nCtr or strColumnFormula is therefore what the next column's call starts with. The
        /// method always returns null.
        /// </summary>
        private object FillInNIRow(Worksheet Sheet4,
                                        int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType nColumnType = DbColumnType.Undefined;
            int iColumn = 0;
            string strColumnFormula = string.Empty;
            string strCell_Value = string.Empty;
            string sCl = string.Empty, sRange = string.Empty;
            string sTagValue = string.Empty;
            double nVal = 0.0;
            double nCtr = 0;
            int iRowEnd1 = iRowEnd;

            for (int iCol = 1; iCol <= this.HeaderCollection.Count; iCol++)
            {
                strCell_Value = ((CellInfo)this.HeaderCollection[iCol - 1]).Name;

                if (strCell_Value.ToUpper() == "ACCOUNT" || strCell_Value.ToUpper() == "DESCRIPTION") { continue; }

                iColumn = ((CellInfo)this.HeaderCollection[iCol - 1]).Column;
                nColumnType = (DbColumnType)((CellInfo)this.HeaderCollection[iCol - 1]).ColumnType;
                // Unlike the shared values above, val starts again at 0 for every column.
                double val = 0;

                FillInNetIncomeRowExtracted(Sheet4, bApplyFormat, nUnderline, nColumnType, ref iColumn, ref strColumnFormula,
                    strCell_Value, ref sCl, ref sRange, ref sTagValue, ref nVal, ref nCtr, iRowEnd1, iCol, ref val, GroupingID);
            }
            return null;
        }

        /// <summary>
        /// Fills the sum row at iRowEnd, formatting each cell first and then setting its formula.
        /// Variance columns get the header formula converted for this cell, WpRef cells are
        /// cleared, and numeric columns get sRowSum with its placeholder swapped for this column's
        /// letter. Other columns are left as they are. The method always returns null.
        /// </summary>
        private object FillInSumRow(Worksheet Sheet4,
                                        int iRowEnd, string sRowSum, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType nColumnType = DbColumnType.Undefined;
            int iColumn = 0;
            string strColumnFormula = string.Empty;
            string strCell_Value = string.Empty;
            string sCl = string.Empty, sRange = string.Empty;
            int iRowEnd1 = iRowEnd;

            for (int iCol = 1; iCol <= this.HeaderCollection.Count; iCol++)
            {
                strCell_Value = ((CellInfo)this.HeaderCollection[iCol - 1]).Name;

                if (strCell_Value.ToUpper() == "ACCOUNT" || strCell_Value.ToUpper() == "DESCRIPTION") { continue; }

                iColumn = ((CellInfo)this.HeaderCollection[iCol - 1]).Column;
                nColumnType = (DbColumnType)((CellInfo)this.HeaderCollection[iCol - 1]).ColumnType;
                double val = 0;

                if (nColumnType == DbColumnType.VarianceColumnType)
                {
                    // The formula is written at the iColumn returned through ref, so it lands in
                    // the cell that ProcessRowFormat addressed.
                    ProcessRowFormat(Sheet4, iRowEnd1, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat);
                    strColumnFormula = ((CellInfo)(this.HeaderCollection[iCol - 1])).Formula;
                    ((Range)Sheet4.Cells[iRowEnd1, iColumn]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRowEnd1, iColumn, strColumnFormula);
                }
                else if (nColumnType == DbColumnType.WpRefColumnType)
                {
                    // Setting Formula to an empty string clears the cell's content while keeping
                    // the format and border just applied.
                    ProcessRowFormat(Sheet4, iRowEnd1, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat, nUnderline);
                    ((Range)Sheet4.Cells[iRowEnd1, iColumn]).Formula = string.Empty;
                }
                else if (double.TryParse(strCell_Value, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out val))
                {
                    ProcessRowFormat(Sheet4, iRowEnd1, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat, nUnderline);
                    // Example: with sRowSum "=SUM(C5:C9)" and the column letter E, the formula
                    // becomes "=SUM(E5:E9)". Strings.Replace swaps every uppercase C, so sRowSum
                    // may use C only as the column placeholder; a name such as COUNT would be
                    // changed too.
                    sCl = LegacyReportsStaticFunctions.NumToXlLetter(iColumn);
                    // sRange is copied from sRowSum again for each column, so every replacement
                    // starts from the unchanged template; reusing the previous result would leave
                    // no C to replace.
                    sRange = sRowSum;
                    sRange = Microsoft.VisualBasic.Strings.Replace(sRange, "C", sCl);
                    ((Range)Sheet4.Cells[iRowEnd1, iColumn]).Formula = sRange;
                }
            }

            return null;
        }

        /// <summary>
        /// Fills row iRowEnd the same way FillInSumRow does for variance and WpRef columns. For a
        /// numeric column, the header name is converted to an integer and passed to
        /// CalcTAGQueryValue, and the result becomes the cell's formula; a header named 3 gives
        /// CalcTAGQueryValue(3). The method always returns null.
        /// </summary>
        private object FillInTotalAllGroup(Worksheet Sheet4,
                                                int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            DbColumnType nColumnType = DbColumnType.Undefined;
            int iColumn = 0;
            string strColumnFormula = string.Empty;
            string strCell_Value = string.Empty;
            int iRowEnd1 = iRowEnd;

            for (int iCol = 1; iCol <= this.HeaderCollection.Count; iCol++)
            {
                strCell_Value = ((CellInfo)this.HeaderCollection[iCol - 1]).Name;

                if (strCell_Value.ToUpper() == "ACCOUNT" || strCell_Value.ToUpper() == "DESCRIPTION") { continue; }

                iColumn = ((CellInfo)this.HeaderCollection[iCol - 1]).Column;
                nColumnType = (DbColumnType)((CellInfo)this.HeaderCollection[iCol - 1]).ColumnType;
                // nVal only receives the parsed header value; the formula below converts the
                // header string again through GaldalinConvert.ToInt32.
                double nVal = 0.0;

                if (nColumnType == DbColumnType.VarianceColumnType)
                {
                    ProcessRowFormat(Sheet4, iRowEnd1, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat);
                    // The header's stored formula goes through EPFormulaToExcelFormula with this
                    // row and column, in the same way as in FillInSumRow.
                    strColumnFormula = ((CellInfo)(this.HeaderCollection[iCol - 1])).Formula;
                    ((Range)Sheet4.Cells[iRowEnd1, iColumn]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRowEnd1, iColumn, strColumnFormula);
                }
                else if (nColumnType == DbColumnType.WpRefColumnType)
                {
                    ProcessRowFormat(Sheet4, iRowEnd1, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat, nUnderline);
                    ((Range)Sheet4.Cells[iRowEnd1, iColumn]).Formula = string.Empty;
                }
                else if (double.TryParse(strCell_Value, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out nVal))
                {
                    // The cell is formatted before its formula is set, and the formula is written
                    // at the iColumn that ProcessRowFormat returned through ref.
                    ProcessRowFormat(Sheet4, iRowEnd1, ref iColumn, ((CellInfo)(this.HeaderCollection[iCol - 1])), bApplyFormat, nUnderline);
                    ((Range)Sheet4.Cells[iRowEnd1, iColumn]).Formula = this.CalcTAGQueryValue(GaldalinConvert.ToInt32(strCell_Value));
                }
            }
            return null;
        }

        #endregion Methods
    }
}
