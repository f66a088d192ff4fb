/*
 * Formats a range of columns in the Excel report held by LegacyReportsGlobalVariables.oxlAPP,
 * using the header text in row 10 of each column to choose its number format, alignment and width.
 * A row-10 value is either a fixed label (HIDDEN, Description, Account, blank, a UQ- prefix, or
 * text containing ID) or a numeric primary key. A key is looked up through g_GlobalTBSearch in the
 * Columns table to get the column's balance type. After the columns are handled, row 12 gets the
 * report's date format, centering and bold.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    using ArenaTrialBalance = Galdalin.TrialBalance.DataInterface.ArenaTrialBalance;
    using Microsoft.Office.Interop.Excel;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.DAL;
    using Galdalin.TrialBalance.DataInterface;
    using System;
    using System.Data;
    using System.Globalization;

    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// iColStart and iColEnd are 1-based Excel column numbers and both are included. If
        /// iColStart is greater than iColEnd, the loop is skipped and only row 12 is formatted.
        /// iType matters only for Account columns. Sheet1Bottom, m_sDateFormat, g_oColumnsRS and
        /// g_GlobalTBSearch are class members that the body reads.
        /// </summary>
        public object FormatColumn(int iColStart, int iColEnd, int iType)
        {
            try
            {
                // sColumnType holds the row-10 header text of the current column, and every branch
                // below depends on it.
                string sColumnID = string.Empty,
                        sColumnType = string.Empty;
                // Reused across columns; each numeric-key column replaces it with a new search
                // result.
                TBSearchResult oResult = null;
                Microsoft.Office.Interop.Excel.Range oCell = null;
                int iCol = iColStart;
                while (iCol <= iColEnd)
                {
                    // This per-column try keeps an error in one column from stopping the others:
                    // the exception is traced and iCol still advances at 139.
                    try
                    {
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).Select();
                        // Convert.ToString turns an empty cell into an empty string, which the
                        // blank check at 46 then catches.
                        sColumnType = Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol]).get_Value(Type.Missing));
                        // Builds an address such as "C:C" for column 3, so the whole column is
                        // taken by letter.
                        sColumnID = LegacyReportsStaticFunctions.NumToXlLetter(iCol).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol).Trim();
                        ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[sColumnID, Type.Missing]).Select();
                        // HIDDEN columns skip number formatting and auto-fit but still reach the
                        // type checks from 61 on.
                        if (sColumnType != "HIDDEN")
                        {
                            oCell = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[sColumnID, Type.Missing];
                            if (sColumnType != "Description")
                            {
                                // Sets a two-decimal thousands format with negatives in red
                                // parentheses before auto-fit, so the fitted width reflects the
                                // formatted values.
                                oCell.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                            }

                            // Auto-fit runs first, and only columns that end up narrower than 15
                            // get a fixed width; wider columns keep their fitted width.
                            oCell.AutoFit();
                            // For example, a fitted width of 9 becomes 4 for a blank header, 7 for
                            // a UQ- header and 15 for any other header.
                            if (GaldalinConvert.ToDouble(oCell.ColumnWidth) < 15)
                            {
                                if (string.IsNullOrWhiteSpace(sColumnType))
                                {
                                    oCell.ColumnWidth = 4;
                                }
                                else if (Microsoft.VisualBasic.Strings.Left(sColumnType, 3) == "UQ-")
                                {
                                    oCell.ColumnWidth = 7;
                                }
                                else
                                {
                                    oCell.ColumnWidth = 15;
                                }
                            }
                        }

                        // These checks run after the width rules and can override them. An Account
                        // column is set to text format, and for iType 1, 2 or 3 it is also
                        // centered and set to width 15.
                        if (sColumnType == "Account")
                        {
                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).NumberFormat = "@";
                            // Uses the non-short-circuit &, so both comparisons are evaluated. The
                            // condition is true only for iType 1, 2 or 3.
                            if (iType >= 1 & 3 >= iType)
                            {
                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).ColumnWidth = 15;
                            }
                        }
                        else if (sColumnType == "Description")
                        {
                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                        }
                        else
                        {
                            // A header that parses as a number greater than zero is treated as the
                            // primary key of a row in the Columns table.
                            double dPrimaryKey = 0;
                            if (double.TryParse(sColumnType, System.Globalization.NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dPrimaryKey))
                            {
                                if (dPrimaryKey > 0)
                                {
                                    string sTableType = "Columns";
                                    // Passes the raw header text as the key, not the parsed
                                    // number. If the result is null, the column keeps the
                                    // formatting applied above.
                                    oResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sTableType, "PrimaryKey", sColumnType, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                                    if (!(oResult is null))
                                    {
                                        // Numeric columns get General format, which replaces the
                                        // two-decimal format set at 40.
                                        if (oResult.Type == ArenaTrialBalance.BalanceColumnType.Numeric)
                                        {
                                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).NumberFormat = "General";
                                        }
                                        else if (((oResult.Type == ArenaTrialBalance.BalanceColumnType.Difference | oResult.Type == ArenaTrialBalance.BalanceColumnType.TotDifference) | oResult.Type == ArenaTrialBalance.BalanceColumnType.StatDifference) | oResult.Type == ArenaTrialBalance.BalanceColumnType.PDifference)
                                        {
                                            // Right-aligns the data rows from 12 down to
                                            // Sheet1Bottom. Rows above 12 keep their alignment.
                                            LegacyReportsGlobalVariables.oxlAPP.Range[(Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, iCol], (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom, iCol]].Select();
                                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlRight;
                                            // Only StatDifference also gets an accounting format
                                            // that shows zero as 0.00. The other difference types
                                            // keep the format from 40.
                                            if (oResult.Type == ArenaTrialBalance.BalanceColumnType.StatDifference)
                                            {
                                                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                            }
                                        }
                                        else
                                        {
                                            // If the header one or two columns to the left
                                            // contains "ID", this column's width is capped at 12.
                                            // These checks come before the Formula check, so a
                                            // Formula column next to an ID column gets only the
                                            // cap.
                                            if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 1]).get_Value(Type.Missing)) != null && Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 1]).get_Value(Type.Missing)).IndexOf("ID") >= 0)
                                            {
                                                if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).ColumnWidth) > 12)
                                                {
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).ColumnWidth = 12;
                                                }
                                            }
                                            else if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 2]).get_Value(Type.Missing)) != null && Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 2]).get_Value(Type.Missing)).IndexOf("ID") >= 0)
                                            {
                                                if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).ColumnWidth) > 12)
                                                {
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).ColumnWidth = 12;
                                                }
                                            }
                                            else if (oResult.Type == ArenaTrialBalance.BalanceColumnType.Formula)
                                            {
                                                // Formula columns whose formula text contains PDIFF
                                                // are shown as two-decimal percentages.
                                                if (oResult.Formula.IndexOf("PDIFF") >= 0)
                                                {
                                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A non-numeric header containing "ID" hides the column by setting
                                // its width to 0. "HIDDEN" contains "ID" as well, so HIDDEN
                                // columns end up with width 0 here.
                                if (!(sColumnType is null) && sColumnType.IndexOf("ID") >= 0)
                                {
                                    ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[iCol, Type.Missing]).ColumnWidth = 0;
                                }
                            }
                        }
                    }
                    catch (global::System.Exception ex)
                    {
                        // Tracing the error and continuing means a failed column can be left
                        // partly formatted.
                        GaldalinTrace.WriteException(ex);
                    }

                    // Advances even after a caught error, so the loop always ends after iColEnd.
                    iCol = iCol + 1;
                }

                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).NumberFormat = m_sDateFormat;
                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).Font.SetBoldSafely(true);
                oResult = null;
            }
            catch (global::System.Exception ex)
            {
                // The outer catch covers the row-12 formatting and any error thrown outside the
                // per-column try.
                GaldalinTrace.WriteException(ex);
            }

            // Returns null for object, whether or not an error was caught.
            return default;
        }
    }
}
