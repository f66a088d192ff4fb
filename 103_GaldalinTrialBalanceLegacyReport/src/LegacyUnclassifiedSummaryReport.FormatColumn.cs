/*
 * Formats the worksheet columns from iColStart to iColEnd in the shared Excel application,
 * choosing each column's format from its header text in row 10. Every column that is not headed
 * HIDDEN is autofitted and given a width floor, with the red-negative number format applied unless
 * it is headed Description. After that, rules for the specific header apply. Account and
 * Description headers get fixed formats. A header that parses as a positive number is used as a
 * key into the Columns table, and the returned record's Type decides the format. Any other header
 * containing ID is hidden. Errors are logged for each column so that one bad column does not stop
 * the rest. Once every column is done, row 12 is formatted as bold, centred dates.
 */
using System;
using System.Globalization;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DAL;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using UpgradeHelpers.VB6.Utils;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.CSharp;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {

        // For the given columns, set formatting based on column type.
        public object FormatColumn(int iColStart, int iColEnd, int iType)
        {
            // The outer handler catches failures outside the per-column handler, such as those in
            // the row 12 formatting, and logs them instead of throwing.
            try
            {
                string NumberFormat = string.Empty;
                string sColDescript = string.Empty;
                // Declared outside the loop. It is only read straight after being assigned in the
                // same iteration, so a previous column's record never affects the current one.
                TBSearchResult oColumnsRecordset = null;
                Excel.Range objActiveCell = null;
                for (int iCol = iColStart, loopTo = iColEnd; iCol <= loopTo; iCol++)
                {
                    try
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].Select();
                        // Row 10 holds the header text, and every formatting decision below is
                        // made from this value.
                        sColDescript = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol].Value);
                        // Builds a range address of the form X:X from the helper's column letter
                        // so the whole column can be addressed by name. The select on this line
                        // leaves it as the active selection.
                        NumberFormat = LegacyReportsStaticFunctions.NumToXlLetter(iCol).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(iCol).Trim();
                        LegacyReportsGlobalVariables.oxlAPP.Columns[NumberFormat].Select();
                        if (!string.Equals(sColDescript, "HIDDEN"))
                        {
                            // HIDDEN columns skip autofit and width adjustment, but they still
                            // reach the checks below. HIDDEN contains the substring ID, so it ends
                            // at width 0.
                            objActiveCell = LegacyReportsGlobalVariables.oxlAPP.Columns[NumberFormat];
                            if (!string.Equals(sColDescript, "Description"))
                            {
                                // Account columns also receive this format here, but it is
                                // replaced by text format "@" further down because that step runs
                                // later.
                                objActiveCell.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                            }

                            objActiveCell.AutoFit();
                            // AutoFit runs first, so this floor only applies to narrow columns.
                            // For example, an empty header at 6 becomes 4, a header of UQ-Total at
                            // 9 becomes 7, Amount at 10 becomes 15, and any column already at 20
                            // keeps 20.
                            if (Conversions.ToBoolean(Operators.ConditionalCompareObjectLess(Conversions.ToDouble(Convert.ToDouble(objActiveCell.ColumnWidth)), 15, false)))
                            {
                                if (string.IsNullOrEmpty(sColDescript))
                                {
                                    objActiveCell.ColumnWidth = 4;
                                }
                                else if (Strings.Left(sColDescript, 3) == "UQ-")
                                {
                                    objActiveCell.ColumnWidth = 7;
                                }
                                else
                                {
                                    objActiveCell.ColumnWidth = 15;
                                }
                            }
                        }

                        // set specific formatting based on column content.
                        // If column is account
                        if (string.Equals(sColDescript, "Account"))
                        {
                            // The text format keeps account codes as entered. For iType 1 to 3,
                            // the column is also centred and fixed at width 15, overriding the
                            // autofit width.
                            LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].NumberFormat = "@";
                            if (iType >= 1 && iType <= 3)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                                LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].ColumnWidth = 15;
                            }
                        }
                        else if (string.Equals(sColDescript, "Description"))
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].HorizontalAlignment = Excel.Constants.xlLeft;
                        }
                        else
                        {
                            double dDummyVar = 0;
                            // Only headers that parse as numbers in the current culture enter the
                            // lookup branch. Other headers drop to the ID check below.
                            if (double.TryParse(sColDescript, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dDummyVar))
                            {
                                // A header of 0 or a negative number parses but is skipped, so no
                                // lookup happens for it.
                                if (StringsHelper.ToDoubleSafe(sColDescript) > 0d)
                                {
                                    string @string = "Columns";
                                    // Looks up the Columns record whose primary key matches the
                                    // header text, scoped to the current trial balance ID and
                                    // connection. g_oColumnsRS is passed by ref, so the search can
                                    // replace the shared recordset.
                                    oColumnsRecordset = g_GlobalTBSearch.Search(ref g_oColumnsRS, @string, "PrimaryKey", sColDescript, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                                    if (oColumnsRecordset is object)
                                    {
                                        // Type 5 resets the column to General. Types 1, 2, 3 and 6
                                        // right-align the data rows, and any other type goes to
                                        // the neighbour-ID and formula checks.
                                        if (oColumnsRecordset.Type == 5)
                                        {
                                            LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].NumberFormat = "General";
                                        }
                                        else if (oColumnsRecordset.Type == 1 | oColumnsRecordset.Type == 2 | oColumnsRecordset.Type == 3 | oColumnsRecordset.Type == 6)
                                        {
                                            // Right alignment covers rows 12 to Sheet1Bottom only,
                                            // leaving the header rows untouched. Row 12 is later
                                            // re-centred when dates are formatted.
                                            LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[12, iCol], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom, iCol]].Select();
                                            LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment = Excel.Constants.xlRight;
                                            // if it's a type 3 column then format differently
                                            if (oColumnsRecordset.Type == 3)
                                            {
                                                LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(* \"\"??_);@";
                                            }
                                        }
                                        else
                                        {
                                            // If a neighbouring column holds an ID field, limit the width
                                            if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 1].Value) != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 1].Value).IndexOf("ID") >= 0)
                                            {
                                                // The column one to the left is checked before the
                                                // one two to the left. When either header contains
                                                // ID, the width is capped at 12, so a 14-wide column
                                                // becomes 12 and a 9-wide one stays 9.
                                                if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].ColumnWidth) > 12)
                                                {
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].ColumnWidth = 12;
                                                }
                                            }
                                            else if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 2].Value) != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[10, iCol - 2].Value).IndexOf("ID") >= 0)
                                            {
                                                if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].ColumnWidth) > 12)
                                                {
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].ColumnWidth = 12;
                                                }
                                            }
                                            else if (oColumnsRecordset.Type == 4)
                                            {
                                                // If it's a calculated column that is a percent variance
                                                if (oColumnsRecordset.Formula.IndexOf("PDIFF") >= 0)
                                                {
                                                    // Only reached when neither neighbour header
                                                    // contains ID. A type 4 column whose formula
                                                    // contains PDIFF gets a percentage format with red
                                                    // negatives.
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // if column is a unique field column, hide
                                if (sColDescript.IndexOf("ID") >= 0)
                                {
                                    // A width of 0 hides the column while keeping its data in
                                    // place.
                                    LegacyReportsGlobalVariables.oxlAPP.Columns[iCol].ColumnWidth = 0;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Logging here instead of rethrowing lets the loop continue with the next
                        // column.
                        GaldalinTrace.WriteException(ex);
                    }
                }

                // Format dates
                LegacyReportsGlobalVariables.oxlAPP.Rows[12].NumberFormat = m_sDateFormat;
                // Runs after the loop, so the date format and centring set on the whole of row 12
                // replace the number formats and right alignment that the columns gave that row.
                LegacyReportsGlobalVariables.oxlAPP.Rows[12].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
                ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Rows[12].Font, true);

                // Clear recordsets from memory heap.
                oColumnsRecordset = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            // The return value is always null, so callers get no result from it.
            return null;
        }
    }
}
