/*
 * Formats a span of worksheet columns in the shared Excel application, choosing each column's
 * treatment from its header text in row 10. Unless a column is marked "HIDDEN", it first gets a
 * default number format, an autofit and a width cap. It then gets alignment, format or width rules
 * based on whether the header is "Account", "Description", a positive numeric key looked up in the
 * "Columns" collection through the shared search object, or other text. Apart from its arguments,
 * it works only on shared state: the Excel application, the trial balance ID and connection,
 * g_oColumnsRS, Sheet1Bottom and m_sDateFormat. After the column loop, row 12 is styled as the
 * report date row.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.Excel;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6;
using UpgradeHelpers.VB6.Utils;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
        /// <summary>
        /// Columns run from iColStart to iColEnd inclusive, and iType matters only for "Account"
        /// columns. The method returns null on every path, so callers get nothing back but the side
        /// effects on the sheet.
        /// </summary>
        public object FormatColumn(int iColStart, int iColEnd, int iType)
        {
            string sWidth = string.Empty;
            string sColValue = string.Empty;
            TBSearchResult oSearchResult = null;
            Range oRange = null;
            int i = new int();

            try
            {
                // If iColStart is greater than iColEnd the loop body never runs, but row 12 is
                // still styled afterwards.
                for (i = iColStart; i <= iColEnd; i++)
                {
                    // Each column has its own handler, so an error in one column is traced and the
                    // loop moves on to the next column instead of abandoning the rest.
                    try
                    {
                        LegacyReportsGlobalVariables.oxlAPP.Columns[i].Select();
                        // Row 10 holds the header key that drives every rule below; a blank cell
                        // converts to an empty string rather than null.
                        sColValue = System.Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value);

                        // Builds a whole-column address of the form "X:X" from the letter returned
                        // for column i, so the range below covers the entire column.
                        sWidth = LegacyReportsStaticFunctions.NumToXlLetter(i).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(i).Trim();
                        LegacyReportsGlobalVariables.oxlAPP.Columns[sWidth].Select();

                        // "HIDDEN" columns skip the default format, autofit and width trimming,
                        // but they still go through the header rules that follow.
                        if (sColValue != "HIDDEN")
                        {
                            oRange = (Range)LegacyReportsGlobalVariables.oxlAPP.Columns[sWidth];
                            if (sColValue != "Description")
                            {
                                // Applied before AutoFit so the fitted width accounts for
                                // thousands separators and parenthesised negatives; "Description"
                                // columns keep their text format.
                                oRange.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                            }
                            // AutoFit can make a column very wide, so the width is then capped.
                            // For example, a fitted width of 22 becomes 4 for a blank header, 7
                            // for a header such as "UQ-Total", and 15 for any other header.
                            oRange.AutoFit();

                            //'Trim Width of Column to 15 if it is longer
                            if (GaldalinConvert.ToDouble(oRange.ColumnWidth) > 15)
                            {
                                if ((sColValue != null) && sColValue.Length == 0)
                                {
                                    oRange.ColumnWidth = 4;
                                }
                                else if ((sColValue != null) && Microsoft.VisualBasic.Strings.Left(sColValue, 3) == "UQ-")
                                {
                                    oRange.ColumnWidth = 7;
                                }
                                else
                                {
                                    oRange.ColumnWidth = 15;
                                }
                            }
                        }

                        //'Format column display according to Report formatting
                        if (sColValue == "Account")
                        {
                            //'This field is Text
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).NumberFormat = "@";
                            // Only iType values 1, 2 or 3 centre the account column and reset it
                            // to width 15; any other iType leaves it as text with the width chosen
                            // above.
                            if (3 >= iType && iType >= 1)
                            {
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).ColumnWidth = 15;
                            }
                        }
                        else if (sColValue == "Description")
                        {
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).HorizontalAlignment = Constants.xlLeft;
                        }
                        else
                        {
                            double result = 0;

                            // Numeric headers are parsed with the current culture's number format,
                            // so separators follow the user's locale.
                            if (double.TryParse(sColValue, System.Globalization.NumberStyles.Any,
                                System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out result))
                            {
                                // Only positive numeric headers are looked up; a header of zero or
                                // a negative number gets no further formatting.
                                if (StringsHelper.ToDoubleSafe(sColValue) > 0)
                                {
                                    var oSearch = g_GlobalTBSearch;
                                    string sCollection = "Columns";
                                    // The shared columns recordset is passed by reference, so the
                                    // search can replace the instance that later columns use.
                                    oSearchResult = oSearch.Search(ref g_oColumnsRS, sCollection, "PrimaryKey", sColValue,
                                        LegacyReportsGlobalVariables.gTrialBalanceIntID2,
                                        LegacyReportsGlobalVariables.gConnectionObject2);
                                    //                            'Check search result before any processing.
                                    if (oSearchResult != null)
                                    {
                                        // Scaled numbers switch to "General" so that Excel does
                                        // not force two decimals onto them.
                                        if (oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchScaledNumber)
                                        {
                                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).NumberFormat = "General";
                                        }
                                        else if (oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchJobcostFieldName ||
                                                oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchJobcostFieldLabel ||
                                                oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchJobcostParameter ||
                                                oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchCaraStaticFieldName)
                                        {
                                            // Right-aligns only the data cells from row 12 down to
                                            // Sheet1Bottom, which leaves the header rows above
                                            // them aligned as they were.
                                            LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[12, i], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom, i]].Select();
                                            LegacyReportsGlobalVariables.oxlAPP.Selection.HorizontalAlignment =
                                                Microsoft.Office.Interop.Excel.Constants.xlRight;

                                            if (oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchJobcostParameter)
                                            {
                                                // For French Canada the format adds padding and a
                                                // fourth section for text; other locales get the
                                                // same parenthesised format used as the default
                                                // above.
                                                if (Localizer.IsFrenchCanada)
                                                {
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).NumberFormat =
                                                        "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                                }
                                                else
                                                {
                                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).NumberFormat =
                                                        "#,##0.00_);[Red](#,##0.00)";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Reads the header one column to the left; if that
                                            // header contains "ID", this column's width is capped
                                            // at 12.
                                            dynamic vFirstVal = System.Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1]).Value);
                                            if (vFirstVal != null && vFirstVal.IndexOf("ID") >= 0)
                                            {
                                                if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[i].ColumnWidth) > 12)
                                                {
                                                    LegacyReportsGlobalVariables.oxlAPP.Columns[i].ColumnWidth = 12;
                                                }
                                            }
                                            else
                                            {
                                                // Otherwise it checks the header two columns to the
                                                // left for "ID" and applies the same cap of 12.
                                                dynamic vOtherVal = System.Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 2]).Value);
                                                if (vOtherVal != null && vOtherVal.IndexOf("ID") >= 0)
                                                {
                                                    if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[i].ColumnWidth) > 12)
                                                    {
                                                        LegacyReportsGlobalVariables.oxlAPP.Columns[i].ColumnWidth = 12;
                                                    }
                                                }
                                                else if (oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchPeriodChangeDifference)
                                                {
                                                    // A period change difference gets a percentage
                                                    // format only when its formula contains "PDIFF";
                                                    // other difference formulas keep the format set
                                                    // earlier.
                                                    if (oSearchResult.Formula.IndexOf("PDIFF") >= 0)
                                                    {
                                                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).NumberFormat =
                                                            "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
                                                    }
                                                }
                                                else if (oSearchResult.Type == TBSearchResult.TBSearchResultType.tbSearchScaledNumber)
                                                {
                                                    if (GaldalinConvert.ToDouble(LegacyReportsGlobalVariables.oxlAPP.Columns[i].ColumnWidth) > 12)
                                                    {
                                                        LegacyReportsGlobalVariables.oxlAPP.Columns[i].ColumnWidth = 12;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Non-numeric headers other than "Account" and "Description" that
                                // contain "ID", such as "ClientID", are hidden by setting the
                                // width to 0.
                                if ((sColValue != null) && sColValue.IndexOf("ID") >= 0)
                                {
                                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i]).ColumnWidth = 0;
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The column is left in whatever partial state it reached before the
                        // error.
                        GaldalinTrace.WriteException(ex);
                    }
                }

                //Set the style for the Report Date
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12]).NumberFormat = m_sDateFormat;
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12]).HorizontalAlignment = XlHAlign.xlHAlignCenter;
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12]).Font.SetBoldSafely(true);
            }
            catch (Exception ex)
            {
                // Reached only when styling row 12 fails, since column errors are handled inside
                // the loop.
                GaldalinTrace.WriteException(ex);
            }
            // Nothing is returned; the result is always null.
            return null;
        }

    }
}
