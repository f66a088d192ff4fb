/*
 * Builds the totals row of a classified-subgroup Excel sheet through the shared oxlAPP application
 * object, and selects the report's data block. SumTotal writes marker values and a "Total" label
 * two rows below Sheet1Bottom. For each column whose row-10 header is numeric, it looks up that
 * column's record and, by its Type, either blanks the cell or writes a SUM over rows 13 to
 * Sheet1Bottom + 1. SetFilter selects columns A to E from row 12 down to Sheet1Bottom + 1 and sets
 * column B to text format. TotalCol derives a column index lying beyond the report columns and the
 * JE column pairs.
 */
using Microsoft.VisualBasic;
using Microsoft.Win32;
using PostSharp.Aspects;
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.ExtensionFunctions;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Selection failures are traced and skipped, so column B still gets the text format; any
        /// later failure is traced too, and null is returned in every case.
        /// </summary>
        private object SetFilter()
        {
            object result;
            try
            {
                try
                {
                    Microsoft.Office.Interop.Excel.Range selectRange = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, 1];
                    // The range runs from A12 to column E of row Sheet1Bottom + 1, e.g. A12:E30
                    // when Sheet1Bottom is 29.
                    LegacyReportsGlobalVariables.oxlAPP.get_Range(selectRange, ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, 5])).Select();
                }
                catch (System.Exception excep)
                {

                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(excep);
                }
                ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns.get__Default("B")).NumberFormat = "@";
            }
            catch (System.Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            result = null;
            return result;
        }
        /// <summary>
        /// Returns null; its effect is the cells it writes. iTHSheet + 1 picks the sheet whose
        /// existing formulas are checked for "DIF".
        /// </summary>
        private object SumTotal(int iTHSheet)
        {
            object result;
            string sRangeFormula = String.Empty;
            string sColumnLetter = String.Empty;
            string sColumn = String.Empty;
            Object oAccountSearchResult = null;

            // With Sheet1Bottom at 11 or less it is raised to 12 before anything is written, so the
            // labels, the formulas and the highlighted range all land on row 14.
            if (Sheet1Bottom + 2 <= 13)
            {
                Sheet1Bottom = 12;
            }
            //UPGRADE_WARNING: (1068) LegacyReportsGlobalVariables.oxlAPP.Cells of type Variant is being forced to string.
            LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1].Value2 = "-4";
            // The row stays hidden while its cells are filled and is shown again once formatting
            // is done.
            LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2].Hidden = true;
            LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 4].Value2 = "9999";
            LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 5].Value2 = "Total";
            // Skips the first two report columns and stops at the last one, the same column that
            // bounds the coloured range below.
            for (int n = Sheet1Left + 2; n <= Sheet1Left + iNumberOfColumns - 1; n++)
            {
                // Row 10 holds each column's key; a non-numeric header leaves this column's total
                // cell untouched.
                sColumn = System.Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, n]).get_Value());

                double iColumn = 0;
                if (double.TryParse(sColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out iColumn))
                {
                    string sColumnName = "Columns";
                    oAccountSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sColumnName, "PrimaryKey", sColumn, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);

                    if ((oAccountSearchResult != null))
                    {
                        // Types 4 and 5 get an empty total. Every other type falls into the next
                        // branch, whose test is always true once this one fails.
                        if (((TBSearchResult)oAccountSearchResult).Type == 4 || ((TBSearchResult)oAccountSearchResult).Type == 5)
                        {
                            //UPGRADE_WARNING: (1068) LegacyReportsGlobalVariables.oxlAPP.Cells of type Variant is being forced to string.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, n].Value2 = string.Empty;
                        }
                        else if (((TBSearchResult)oAccountSearchResult).Type != 5)
                        {
                            sColumnLetter = LegacyReportsStaticFunctions.NumToXlLetter(n);
                            // After the adjustment above, Sheet1Bottom is at least 12, so this
                            // branch means exactly 12 and the sum covers row 13 alone.
                            if (Sheet1Bottom < 13)
                            {
                                sRangeFormula = "=SUM(" + sColumnLetter + Conversion.Str(13).Trim() + ":" + sColumnLetter + Conversion.Str(13).Trim() + ")";
                            }
                            else
                            {
                                // Conversion.Str pads positive numbers with a leading space, hence
                                // the Trim. For example, Sheet1Bottom 20 sums rows 13 to 21 of
                                // this column.
                                sRangeFormula = "=SUM(" + sColumnLetter + Conversion.Str(13).Trim() + ":" + sColumnLetter + Conversion.Str(Sheet1Bottom + 1).Trim() + ")";
                            }
                            // A cell on sheet iTHSheet + 1 whose formula already contains "DIF"
                            // keeps that formula; the number format and the new SUM are written
                            // only otherwise.
                            if (System.Convert.ToString(((Microsoft.Office.Interop.Excel.Range)((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[Sheet1Bottom + 2, n]).Formula).IndexOf("DIF") + 1 == 0)
                            {

                                if (((TBSearchResult)oAccountSearchResult).Type == 3)
                                {
                                    if (Infrastructure.Localizer.IsFrenchCanada)
                                    {
                                        // Type 3 totals get a two-decimal format with negatives in
                                        // red parentheses; this variant also defines the zero and
                                        // text sections.
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, n].NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
                                    }
                                    else
                                    {
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, n].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
                                    }
                                }
                                LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, n].Formula = sRangeFormula;
                            }
                        }
                    }
                }
            }
            int right = Sheet1Left + iNumberOfColumns - 1;
            Microsoft.Office.Interop.Excel.Range totalRowRange = LegacyReportsGlobalVariables.oxlAPP.get_Range((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1], (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, right]);
            // Colours and bolds the total row from column A to the last report column.
            totalRowRange.Interior.SetColorIndexSafely(11);
            totalRowRange.Font.SetColorIndexSafely(2);
            totalRowRange.Font.SetBoldSafely(true);
            oAccountSearchResult = null;
            LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2].Hidden = false;
            result = null;
            return result;
        }
        private int TotalCol()
        {
            int result;
            // Example: Sheet1Left 1, iNumberOfColumns 6 and two items in JeColumnCollection give 1
            // + 6 + 4 + 1 = 12; each item adds two columns.
            result = Sheet1Left + iNumberOfColumns + (JeColumnCollection.Count * 2) + 1;
            return result;
        }
    }
}
