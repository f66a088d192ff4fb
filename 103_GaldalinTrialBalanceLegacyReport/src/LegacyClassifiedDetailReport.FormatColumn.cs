/*
 * Formats a block of worksheet columns in the Excel report through the shared application object,
 * one column at a time, from the heading text in row 10. Each heading decides the column's number
 * format, alignment and width. Headings that parse as positive numbers are looked up as column
 * records, and the record's Type picks the format. Each column runs in its own exception handler,
 * so one failing column is traced and skipped. Once every column is done, row 12 is given the date
 * format, centred and made bold.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Constants = Microsoft.Office.Interop.Excel.Constants;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        private void FormatColumn(int iColStart, int iColEnd, int iType)
        {
            // The timer is labelled with the three arguments and disposed when the method returns,
            // so it times the whole call.
            using var _ = new FunctionTimer(iColStart + "," + iColEnd + "," + iType);
            try
            {
                int r;
                r = iColStart;
                // The range is inclusive of iColEnd; if iColStart is greater than iColEnd no
                // column is touched, but row 12 is still formatted below.
                while (r <= iColEnd)
                {
                    try
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Columns[r].Select();
                        string heading = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, r].Value);
                        // Builds a whole-column reference such as "X:X" from the column's letter,
                        // so the Range below covers the entire column.
                        string colRef = LegacyReportsStaticFunctions.NumToXlLetter(r).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(r).Trim();
                        LegacyReportsGlobalVariables.oxlAPP.Columns[colRef].Select();

                        // A "HIDDEN" heading skips the number format and width adjustment, though
                        // the heading checks below still run.
                        if (heading != "HIDDEN")
                        {
                            Range column = LegacyReportsGlobalVariables.oxlAPP.Columns[colRef];
                            if (heading != "Description")
                                column.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                            column.AutoFit();
                            // Only narrow columns are resized. For example, an autofit width of 9
                            // becomes 4 for a blank heading, 7 for "UQ-5" and 15 for "Amount"; a
                            // width of 15 or more is kept.
                            if (GaldalinConvert.ToDouble(column.ColumnWidth) < 15)
                            {
                                if (string.IsNullOrWhiteSpace(heading))
                                    column.ColumnWidth = 4;
                                else if (Strings.Left(heading, 3) == "UQ-")
                                    column.ColumnWidth = 7;
                                else
                                    column.ColumnWidth = 15;
                            }
                        }

                        // Account was given the numeric format above; this replaces it with text
                        // format and fixes the width at 15.
                        if (heading == "Account")
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Columns[r].NumberFormat = "@";
                            LegacyReportsGlobalVariables.oxlAPP.Columns[r].ColumnWidth = 15;
                        }
                        else if (heading == "Description")
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Columns[r].HorizontalAlignment = Constants.xlLeft;
                        }
                        else if (double.TryParse(heading, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out var headingValue))
                        {
                            // Zero or negative numeric headings are not looked up. Convert.ToInt32
                            // rounds to the nearest integer, with halves going to the even value,
                            // so "12.5" looks up key 12.
                            if (headingValue > 0)
                            {
                                // Looks up the heading as a primary key in the Columns table; when
                                // no record is found (null), the column keeps the formatting
                                // already applied.
                                var oColumn = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns", "PrimaryKey", Convert.ToInt32(headingValue), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                                if (oColumn != null)
                                {
                                    if (oColumn.Type == 5) // Text
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Columns[r].NumberFormat = "@";
                                    }
                                    else if (oColumn.Type == 1 || oColumn.Type == 2 || oColumn.Type == 3 || oColumn.Type == 6) // Numbers
                                    {
                                        // The rows from 12 to Sheet1Bottom are selected first,
                                        // because the next line aligns whatever is currently
                                        // selected.
                                        LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[12, r], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom, r]].Select();
                                        LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = Constants.xlRight;
                                        if (oColumn.Type == 3)
                                        {
                                            // The French Canada format also shows zero as 0.00 and
                                            // uses a fourth section for text.
                                            if (Localizer.IsFrenchCanada)
                                            {
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[r].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                            }
                                            else
                                            {
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[r].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For any other type, a column whose heading one or two
                                        // places to the left contains "ID" is capped at width 12.
                                        // This check comes before the Type 4 check, so such a
                                        // column never gets the percentage format.
                                        if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, r - 1].Value) != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, r - 1].Value).IndexOf("ID") >= 0)
                                        {
                                            if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[r].ColumnWidth) > 12)
                                            {
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[r].ColumnWidth = 12;
                                            }
                                        }
                                        else if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, r - 2].Value) != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, r - 2].Value).IndexOf("ID") >= 0)
                                        {
                                            if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[r].ColumnWidth) > 12)
                                            {
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[r].ColumnWidth = 12;
                                            }
                                        }
                                        else if (oColumn.Type == 4)
                                        {
                                            // If Formula is null, this throws and the per-column
                                            // handler traces it.
                                            if (oColumn.Formula.IndexOf("PDIFF") >= 0)
                                            {
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[r].NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-numeric headings containing "ID" (case-sensitive) are hidden by
                            // setting the width to 0.
                            if (heading != null && heading.IndexOf("ID") >= 0)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Columns[r].ColumnWidth = 0;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }

                    r += 1;
                }

                // This runs after all columns, so row 12 takes the date format over any column
                // format set above.
                LegacyReportsGlobalVariables.oxlAPP.Rows[12].NumberFormat = m_sDateFormat;
                LegacyReportsGlobalVariables.oxlAPP.Rows[12].HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12]).Font.SetBoldSafely(true);
            }
            catch (Exception ex)
            {
                // Catches failures outside the per-column handler, such as the row 12 formatting.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
