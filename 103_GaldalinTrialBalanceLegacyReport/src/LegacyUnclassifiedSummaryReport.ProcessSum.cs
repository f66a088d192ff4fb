/*
 * Writes a "Total" row into the active Excel sheet, filling one cell per report column. Columns
 * are walked rightward from column 7, using the key in row 10 of each column, until a column whose
 * key is "-1". Each numeric key is looked up in the columns recordset, and its type decides the
 * cell. A formula column gets its row 9 formula translated to this row, a blank column is emptied,
 * and any other type gets a SUM over the detail rows.
 */
using System;
using System.Globalization;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// iCurRow is the row that receives the totals, and iSumStartRow to iSumEndRow is the
        /// inclusive range each SUM covers.
        /// </summary>
        private object ProcessSum(int iCurRow, int iSumStartRow, int iSumEndRow)
        {
            TBSearchResult oSearchResult = default(TBSearchResult);
            string sValue = string.Empty;
            int iCol = default;
            string sSum = string.Empty;
            var argwb = default(object);
            try
            {
                // Row 10 carries each column's key, and the value "-1" marks the end of the report
                // columns.
                iCol = 7;
                LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, 5].Value2 = "Total";
                sValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
                while ((sValue != "-1"))
                {
                    // Re-reads the cell already read before the loop test, so sValue always
                    // belongs to the current iCol here.
                    sValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
                    double d;
                    // Keys that do not parse as numbers get no total, but the loop still moves on
                    // to the next column.
                    if (double.TryParse(sValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out d))
                    {
                        const string SEARCH_BY = "Columns";
                        // A null result leaves this total cell untouched.
                        oSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, SEARCH_BY, "PrimaryKey", sValue, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                        if ((oSearchResult != null))
                        {
                            if (oSearchResult.Type == 4)
                            {
                                // A key whose row 10 text is "72" gets a percentage format instead
                                // of the plain number format.
                                if ((LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Text == "72"))
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                }
                                else
                                {
                                    if (Localizer.IsFrenchCanada)
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                    }
                                    else
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                    }
                                }

                                Range rgTemp = LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol];
                                // Row 9 holds the column's formula in the report's own notation,
                                // which is rewritten so it refers to iCurRow.
                                rgTemp.Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iCurRow, iCol, Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[9, iCol].Formula));
                                LegacyReportsStaticFunctions.SetTotalLineForVariance(3, LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol]);
                            }
                            else if (oSearchResult.Type == 5)
                            {
                                // Type 5 columns show nothing on the total line.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].Value2 = string.Empty;
                            }
                            else if (!(oSearchResult.Type == 5))
                            {
                                // With start row 12 and end row 20 in column 7, this gives "=SUM("
                                // plus NumToXlLetter(7) and 12, a colon, the same letter and 20,
                                // then ")".
                                sSum = "=SUM(" + LegacyReportsStaticFunctions.NumToXlLetter(iCol) + (iSumStartRow).ToString().Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol) + (iSumEndRow).ToString().Trim() + ")";
                                if (Localizer.IsFrenchCanada)
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                }
                                else
                                {
                                    LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                }

                                LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].Value2 = sSum;
                                // The cell is selected just before SetBorderLine, which is given
                                // no cell argument.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[iCurRow, iCol].Select();
                                LegacyJournalEntrySheet.SetBorderLine();
                            }
                        }
                    }

                    iCol += 1;
                    // Reads the next column's key for the loop test.
                    sValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and shown to the user, not rethrown, so any totals already
                // written stay on the sheet.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
            }

            // argwb is never assigned after its default, so the method returns null.
            return argwb;
        }
    }
}
