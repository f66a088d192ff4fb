/*
 * Writes the subtotal row of a report into the Excel worksheet held by
 * LegacyReportsGlobalVariables.oxlAPP, and shows or hides group rows.
 * ProcessSUBColumnTotalLSSubGroup walks HeaderCollection and, for each header whose name parses as
 * a number, sets the number format and formula of that column's cell in the total row according to
 * the column type. SysHideRow handles rows tagged G2 or G5. Both methods log exceptions to
 * GaldalinTrace instead of throwing, and both return null.
 */
using System;
using System.Globalization;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports.Enums;

using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
#pragma warning disable 618
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
#pragma warning restore 618
    {
        #region Methods

        /// <summary>
        /// iRow is the row that receives the totals, and iRangeStart to iRangeEnd are the detail
        /// rows being summed. For example, if NumToXlLetter gives E for column 5, rows 10 to 20
        /// produce =SUM(E10:E20).
        /// </summary>
        private object ProcessSUBColumnTotalLSSubGroup(ref int iRow, int iRangeStart, int iRangeEnd)
        {
            try
            {
                var sCalcCol = string.Empty;
                var enumDataType = DbColumnType.Undefined;
                var iColumn = 0;
                var sHeaderName = string.Empty;

                // The loop counts from 1, so ii - 1 is the zero-based index into HeaderCollection.
                for (var ii = 1; ii <= HeaderCollection.Count; ii++)
                {
                    sHeaderName = ((CellInfo) HeaderCollection[ii - 1]).Name;
                    if ((sHeaderName.ToUpper() != "ACCOUNT") && (sHeaderName.ToUpper() != "DESCRIPTION"))
                    {
                        double res;
                        // Only headers whose name parses as a number in the current culture get a
                        // total cell. Text headers are skipped.
                        if (double.TryParse(sHeaderName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out res))
                        {
                            iColumn = ((CellInfo) HeaderCollection[ii - 1]).Column;
                            // The column is read before the type check so that the variance branch
                            // and the WP reference branch write to the same cell.
                            enumDataType = (DbColumnType) ((CellInfo) HeaderCollection[ii - 1]).ColumnType;
                            if ((enumDataType != DbColumnType.VarianceColumnType) &&
                                (enumDataType != DbColumnType.WpRefColumnType))
                            {
                                sCalcCol = LegacyReportsStaticFunctions.NumToXlLetter(iColumn);
                                // French Canada uses an accounting layout in which zero shows as
                                // 0.00. Other cultures show negatives in red parentheses.
                                if (Localizer.IsFrenchCanada)
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).NumberFormat =
                                        "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                else
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).NumberFormat =
                                        "#,##0.00_);[Red](#,##0.00)";

                                // If the start row is after the end row, the cell gets =SUM(0) and
                                // shows zero.
                                if (iRangeStart <= iRangeEnd)
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).Formula = "=SUM(" + sCalcCol + iRangeStart.ToString() +
                                                                          ":" + sCalcCol + iRangeEnd.ToString() + ")";
                                else
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).Formula = "=SUM(0)";

                                // Style 1 marks an ordinary total. WP reference columns use style
                                // 2 with a different helper.
                                var iStyleType = 1;

                                LegacyReportsStaticFunctions.SetTotalLine(iStyleType, (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]);
                            }
                            else
                            {
                                if (enumDataType == DbColumnType.VarianceColumnType)
                                {
                                    // A variance header named "72" gets a percentage format. Other
                                    // variance columns reuse the currency formats. Variance cells
                                    // do not get a SUM. Their formula is translated from the
                                    // header's stored formula for this row and column.
                                    if (((CellInfo) HeaderCollection[ii - 1]).Name == "72")
                                        ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).NumberFormat =
                                            "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                    else
                                        ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).NumberFormat =
                                            Localizer.IsFrenchCanada ? "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@" : "#,##0.00_);[Red](#,##0.00)";
                                    ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]).Formula =
                                        LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, iColumn, ((CellInfo) HeaderCollection[ii - 1]).Formula);
                                }
                                else
                                {
                                    // WP reference columns get no formula and no number format,
                                    // only the variance total styling.
                                    var iStyleType = 2;
                                    LegacyReportsStaticFunctions.SetTotalLineForVariance(iStyleType, (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn]);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so cells written before the failure keep
                // their new values.
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        /// <summary>
        /// Tokens G2 and G5 get the same treatment. An empty token or any other token leaves the
        /// row unchanged. When bHideGroup is true, HideAccounts is called with Sheet1Right. When it
        /// is false, the row is made visible.
        /// </summary>
        private object SysHideRow(int iType, string sCell3Token, int iRow, bool bHideGroup, bool bHideAccount)
        {
            try
            {
                if (sCell3Token.Length > 0)
                    if ((Convert.ToString(sCell3Token) == "G2"))
                    {
                        if (bHideGroup)
                            LegacyReportsStaticFunctions.HideAccounts(iRow, Sheet1Right);
                        else
                            ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Hidden = false;
                    }
                    else if ((Convert.ToString(sCell3Token) == "G5"))
                    {
                        if (bHideGroup)
                            LegacyReportsStaticFunctions.HideAccounts(iRow, Sheet1Right);
                        else
                            ((Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Hidden = false;
                    }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return null;
        }

        #endregion
    }
}
