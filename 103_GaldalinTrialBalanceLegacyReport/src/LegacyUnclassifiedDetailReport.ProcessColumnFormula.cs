/*
 * Writes column formulas, row formats and row values into the unclassified detail report's Excel
 * workbook through Office interop. ProcessColumnFormula reads column keys from row 10 of a sheet.
 * For each key it looks up the stored formula, rewrites the formula's parameters as row-13 cell
 * references, and auto-fills the result down to the report's bottom row. FillInRowFormat and
 * FillInNIRow walk HeaderCollection for one row, skip the account and description columns, and
 * pass variance, working-paper-reference and numeric-named columns to ProcessRowFormat.
 * FillInNIRow also writes a formula, a blank or a summed trial balance value into each of those
 * cells.
 */
using System;
using System.Data;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.LegacyReports.Enums;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DAL;
using VB = Galdalin.Common.UpgradeHelpers.VB6;
using VB6 = Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.CommonLibrary;
using System.Globalization;
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {

        /// <summary>
        /// Works only through side effects on the Excel application and returns null on every path;
        /// iTHSheet picks the sheet read for column keys, which is the sheet at index iTHSheet + 1.
        /// </summary>
        private object ProcessColumnFormula(int iTHSheet)
        {
            string szColumnFormulaPara = string.Empty;
            string szFormula = string.Empty;
            string szXLRange = string.Empty;
            // Data columns start two columns right of _sheet1Left, but on sheet 4 they start one
            // column further right.
            int iSheet1ColumnStart = _sheet1Left + 2;
            if (iTHSheet == 4)
            {
                iSheet1ColumnStart = _sheet1Left + 3;
            }
            const string szColumnSearchString = "Columns";
            // Visits at most _iNumberOfColumns columns, but the first column with an empty key in
            // row 10 ends the scan through the break below.
            for (int ithColumn = iSheet1ColumnStart; ithColumn <= iSheet1ColumnStart + _iNumberOfColumns - 1; ithColumn++)
            {
                string szColumnPrimaryKeyInSheet1 = Convert.ToString(
                    ((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[10, ithColumn]).Value);
                if (!string.IsNullOrEmpty(szColumnPrimaryKeyInSheet1))
                {
                    // IndexOf returns -1 when the text is absent, so +1 == 0 means not found; keys
                    // containing UQ or ID are skipped, and only the rest are parsed as integer
                    // primary keys for the lookup.
                    if (szColumnPrimaryKeyInSheet1.IndexOf("UQ") + 1 == 0 && szColumnPrimaryKeyInSheet1.IndexOf("ID") + 1 == 0)
                    {
                        //get column info
                        Galdalin.TrialBalance.DAL.TBSearchResult oColumnResult = g_GlobalTBSearch.Search(
                            ref g_oColumnsRS, szColumnSearchString, "PrimaryKey",
                            (Galdalin.CommonLibrary.GaldalinConvert.ToInt32(szColumnPrimaryKeyInSheet1)),
                            LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                            LegacyReportsGlobalVariables.gConnectionObject2);
                        if (oColumnResult != null)
                        {
                            // A column whose stored formula is blank gets no formula and no
                            // auto-fill.
                            if (oColumnResult.Formula.Trim().Length > 0)
                            {
                                // Cleared for each column so a previous column's formula text
                                // cannot carry over.
                                szFormula = null;
                                int iNumberOfFormularPara = LegacyReportsStaticFunctions.MaxFormulaPara(oColumnResult.Formula);
                                for (int ithFormulaPara = 1; ithFormulaPara <= iNumberOfFormularPara; ithFormulaPara++)
                                {
                                    szColumnFormulaPara = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(oColumnResult.Formula, ithFormulaPara).ToString();
                                    int iExcelTHSheetColumn = LegacyReportsStaticFunctions.FindColumnInRow10(szColumnFormulaPara);
                                    // The first parameter opens the text with '=' plus whatever
                                    // precedes the first '(' in the stored formula, so stored text
                                    // beginning SUM( yields =SUM(.
                                    if (ithFormulaPara == 1)
                                    {
                                        szFormula = "=";
                                        szFormula = szFormula + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(oColumnResult.Formula, "(") + "(";
                                    }

                                    // A parameter whose column is not found in row 10 is dropped.
                                    // Each found parameter adds a row-13 reference and a comma.
                                    // Str(13) returns " 13" with a leading sign space, hence the
                                    // Trim.
                                    if (iExcelTHSheetColumn > 0)
                                    {
                                        szFormula = szFormula + LegacyReportsStaticFunctions.NumToXlLetter(iExcelTHSheetColumn).Trim()
                                            + Conversion.Str(13).Trim() + ",";
                                    }
                                }
                                if (!string.IsNullOrEmpty(szFormula))
                                {
                                    // A trailing comma proves at least one reference was added,
                                    // and it is replaced by ')'. For example, if NumToXlLetter
                                    // gives C and E, =SUM(C13,E13, becomes =SUM(C13,E13). If no
                                    // reference was added, the text ends in '(' and nothing is
                                    // written. The target cell is addressed through oxlAPP.Cells,
                                    // which is the active sheet.
                                    if (Strings.Mid(szFormula, szFormula.Length, 1) == ",")
                                    {
                                        szFormula = Strings.Mid(szFormula, 1, szFormula.Length - 1);
                                        szFormula += ")";
                                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, ithColumn]).Formula = szFormula;

                                    }
                                }
                                // The two addresses match only when _sheet1Bottom + 2 equals 13;
                                // otherwise row 13 is selected and AutoFill copies its formula
                                // down to _sheet1Bottom + 2, shifting the relative row-13
                                // references on each row. This step runs even when no formula was
                                // written above.
                                if (LegacyReportsStaticFunctions.NumToXlLetter(ithColumn).Trim() + Conversion.Str(13).Trim()
                                    != LegacyReportsStaticFunctions.NumToXlLetter(ithColumn).Trim() + Conversion.Str(_sheet1Bottom + 2).Trim())
                                {
                                    // Address text of the fill range, for example C13:C40 when the
                                    // column letter is C and _sheet1Bottom is 38.
                                    szXLRange = LegacyReportsStaticFunctions.NumToXlLetter(ithColumn).Trim() +
                                        Conversion.Str(13).Trim() + ":" +
                                        LegacyReportsStaticFunctions.NumToXlLetter(ithColumn).Trim() +
                                        Conversion.Str(_sheet1Bottom + 2).Trim();
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, ithColumn]).Select();
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(
                                        LegacyReportsGlobalVariables.oxlAPP.Range[
                                            (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, ithColumn],
                                            (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, ithColumn]],
                                        XlAutoFillType.xlFillDefault);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Keys are read left to right, so the first empty key is taken as the end of
                    // the report's columns.
                    break;
                }
            }
            return null;
        }


        /// <summary>
        /// Applies _sDateFormat as the number format of row 3, column 6 on the workbook's fourth
        /// sheet only.
        /// </summary>
        public void SetDateFormat(Excel._Application myApp)
        {
            ((Range)((Worksheet)myApp.Sheets[4]).Cells[3, 6]).NumberFormat = _sDateFormat;
        }


        /// <summary>
        /// Applies row formatting to row iRowEnd for each header column except Account and
        /// Description, and returns null. Variance columns always get underline 0, while
        /// working-paper-reference and numeric-named columns get nUnderline.
        /// </summary>
        private object FillInRowFormat(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            string szCell = string.Empty;
            int iExcelCell;
            iExcelCell = iRowEnd;
            for (int i = 1; i <= HeaderCollection.Count; i++)
            {

                szCell = ((CellInfo)HeaderCollection[i - 1]).Name;
                // ToUpper makes the Account and Description exclusion case-insensitive.
                if (szCell.ToUpper() != "ACCOUNT" && szCell.ToUpper() != "DESCRIPTION")
                {
                    // idx is passed by ref, so ProcessRowFormat can change the column it works on.
                    int idx = ((CellInfo)HeaderCollection[i - 1]).Column;
                    DbColumnType dbColumnType = (DbColumnType)((CellInfo)HeaderCollection[i - 1]).ColumnType;
                    double cellValue = 0;
                    // Variance columns always get an underline value of 0, whatever nUnderline is.
                    if (dbColumnType == DbColumnType.VarianceColumnType)
                    {
                        ProcessRowFormat(Sheet4, iExcelCell, ref idx, ((CellInfo)HeaderCollection[i - 1]),
                            bApplyFormat, 0, FormatShowZeroOrBlank.ShowZero);
                    }
                    else if (dbColumnType == DbColumnType.WpRefColumnType)
                    {
                        ProcessRowFormat(Sheet4, iExcelCell, ref idx, ((CellInfo)HeaderCollection[i - 1]),
                            bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
                    }
                    else if (double.TryParse(szCell, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out cellValue))
                    {
                        // Reached only when the header name parses as a number under the current
                        // culture. Names that are not numeric and whose type is neither variance
                        // nor working-paper reference are left untouched.
                        ProcessRowFormat(Sheet4, iExcelCell, ref idx, ((CellInfo)HeaderCollection[i - 1]),
                            bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
                    }
                }
            }

            return null;
        }


        /// <summary>
        /// Same column walk and formatting as FillInRowFormat, but after formatting each handled
        /// cell it also sets the cell's content; returns null.
        /// </summary>
        private object FillInNIRow(Worksheet Sheet4, int iRowEnd, bool bApplyFormat, int nUnderline = 1)
        {
            string szExpression = string.Empty;
            string szCell = string.Empty;
            int idx;
            int iExcelCell = iRowEnd;

            for (int i = 1; i <= HeaderCollection.Count; i++)
            {
                szCell = ((CellInfo)HeaderCollection[i - 1]).Name;
                if (szCell.ToUpper() != "ACCOUNT" && szCell.ToUpper() != "DESCRIPTION")
                {

                    idx = ((CellInfo)HeaderCollection[i - 1]).Column;
                    DbColumnType dbColumnType = (DbColumnType)((CellInfo)HeaderCollection[i - 1]).ColumnType;
                    double cellValue = 0;
                    if (dbColumnType == DbColumnType.VarianceColumnType)
                    {
                        ProcessRowFormat(Sheet4, iExcelCell, ref idx, ((CellInfo)HeaderCollection[i - 1]), bApplyFormat, 0, FormatShowZeroOrBlank.ShowZero);
                        // The header's stored expression is converted into an Excel formula for
                        // this row and column. The column index used is idx as ProcessRowFormat
                        // left it.
                        szExpression = ((CellInfo)HeaderCollection[i - 1]).Formula;
                        ((Range)Sheet4.Cells[iExcelCell, idx]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iExcelCell, idx, szExpression);
                    }
                    else if (dbColumnType == DbColumnType.WpRefColumnType)
                    {
                        // Working-paper-reference cells are formatted and then emptied by
                        // assigning an empty formula.
                        ProcessRowFormat(Sheet4, iExcelCell, ref idx, ((CellInfo)HeaderCollection[i - 1]),
                                                       bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
                        ((Range)Sheet4.Cells[iExcelCell, idx]).Formula = string.Empty;
                    }
                    else if (double.TryParse(szCell, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out cellValue))
                    {
                        ProcessRowFormat(Sheet4, iExcelCell, ref idx, ((CellInfo)HeaderCollection[i - 1]),
                                                       bApplyFormat, nUnderline, FormatShowZeroOrBlank.ShowZero);
                        // A context is opened and disposed for each numeric column, so each value
                        // comes from a fresh TBLink.
                        using (IContext context = Galdalin.TrialBalance.BL.Context.Instance)
                        {
                            ITBLink tbLink = TBLinkFactory.CreateTBLink(TBLinkType.AccountClass, context.GetBinder(LegacyReportsGlobalVariables.binderGuid));
                            tbLink.TrialBalanceName = LegacyReportsGlobalVariables.TrialBalanceName;
                            tbLink.GroupingListIntID = GroupingID;
                            // The numeric header name is used as the balance type period mapping
                            // id; int.Parse uses the current culture, like the TryParse above.
                            tbLink.BalanceTypePeriodMappingIntID = int.Parse(szCell);
                            // Target must be set before each Value read, because it selects which
                            // amount the link returns. The R and X amounts are added, and the sum
                            // is stored as a constant, not a live formula. For example, 100 and 25
                            // give 125.
                            tbLink.Target = "R";
                            decimal nInPeriod = (decimal)tbLink.Value;
                            tbLink.Target = "X";
                            decimal nOutPeriod = (decimal)tbLink.Value;
                            ((Range)Sheet4.Cells[iExcelCell, idx]).Formula = nInPeriod + nOutPeriod;
                        }

                    }
                }

            }

            // Always returns null; callers get nothing back.
            return null;
        }
    }

}
