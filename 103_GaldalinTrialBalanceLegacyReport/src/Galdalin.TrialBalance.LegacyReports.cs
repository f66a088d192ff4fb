/*
 * Writes a header block into the active Excel sheet held by the shared application object, with
 * labels in a given column and worksheet formulas in the column to its right. The shared report
 * type picks the layout. Types 1 and 2 get six rows with a beginning date and an ending date. Any
 * other type gets five rows with only the ending date. The header values come from worksheet
 * functions such as =HEADERCLIENT(), so the cells show whatever those functions return when the
 * sheet calculates, and errors are traced rather than thrown.
 */
using System;
using Microsoft.CSharp.RuntimeBinder;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.Linq.Expressions;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using M = Microsoft.VisualBasic;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        /// <summary>
        /// iColumn is the 1-based label column and formulas go into iColumn + 1, so iColumn = 2
        /// puts labels in column B and formulas in column C; rows 1 to 6 of those columns are
        /// overwritten.
        /// </summary>
        public static bool DisplayWorkpaperInfo(int iColumn)
        {
            // Nothing sets this to true, so every path returns false, including the one through
            // the catch.
            bool result = false;
            //-- this sub has very little knowledge of any formatting that's currently in place.
            //-- it will include the workpaper name and will be the highest header cell
            try
            {
                // Any type other than 1 or 2, for example 0 or 3, takes this five-row block:
                // Client, Engagement, Period Ending, Trial Balance and Workpaper, with the dates
                // in the short format from Localizer.
                if ((LegacyReportsGlobalVariables.iGReportType != 1) && (LegacyReportsGlobalVariables.iGReportType != 2))
                {

                    (LegacyReportsGlobalVariables.oxlAPP.Cells[1, iColumn] as Excel.Range).Value2 = "Client:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[2, iColumn] as Excel.Range).Value2 = "Engagement:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, iColumn] as Excel.Range).Value2 = "Period Ending:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, iColumn] as Excel.Range).Value2 = "Trial Balance:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, iColumn] as Excel.Range).Value2 = "Workpaper:";
                    (LegacyReportsGlobalVariables.oxlAPP.Range[(LegacyReportsGlobalVariables.oxlAPP.Cells[1, iColumn] as Excel.Range), (LegacyReportsGlobalVariables.oxlAPP.Cells[5, iColumn] as Excel.Range)] as Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[1, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=HEADERCLIENT()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[2, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=HEADERENGAGEMENT()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, (iColumn + 1)] as Excel.Range).NumberFormat = Localizer.DateFormatShort;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, (iColumn + 1)] as Excel.Range).Formula = "=CPEDATE()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, (iColumn + 1)] as Excel.Range).Formula = "=HEADERTB()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, (iColumn + 1)] as Excel.Range).Formula = "=HEADERWORKPAPER()";
                    (LegacyReportsGlobalVariables.oxlAPP.Range[(LegacyReportsGlobalVariables.oxlAPP.Cells[1, (iColumn + 1)] as Excel.Range), (LegacyReportsGlobalVariables.oxlAPP.Cells[6, (iColumn + 1)] as Excel.Range)] as Excel.Range).Select();
                    // The selection is read straight after the Select above, so a Select added in
                    // between would send the bold, italic and left alignment to other cells. The
                    // range runs to row 6, one row past the last formula in this layout.
                    Excel.Range selrng = (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range);
                    selrng.Font.SetBoldSafely(true);
                    selrng.Font.Italic = true;
                    selrng.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
                    // Returns before the merges and before iGReportType is reset, so a type such
                    // as 3 stays set for the next call.
                    return result;
                }

                (LegacyReportsGlobalVariables.oxlAPP.Cells[1, iColumn] as Excel.Range).Value2 = "Client:";
                (LegacyReportsGlobalVariables.oxlAPP.Cells[2, iColumn] as Excel.Range).Value2 = "Engagement:";
                // Type 2 labels row 3 "Year Beginning" and fills it from =CYBDATE(). Type 1 takes
                // the else branch, labels it "Period Beginning" and uses =CPBDATE(). Both then put
                // Period Ending in row 4, Trial Balance in row 5 and Workpaper in row 6.
                if (LegacyReportsGlobalVariables.iGReportType == 2)
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, iColumn] as Excel.Range).Value2 = "Year Beginning:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, iColumn] as Excel.Range).Value2 = "Period Ending:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, iColumn] as Excel.Range).Value2 = "Trial Balance:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, (iColumn + 1)] as Excel.Range).Select();
                    // The Selection is captured once so that the number format and the formula
                    // both go to row 3 of the value column, which the Select above made current.
                    var selSelrng = (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range);
                    selSelrng.NumberFormat = Localizer.DateFormatShort;
                    selSelrng.Formula = "=CYBDATE()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, (iColumn + 1)] as Excel.Range).Select();
                    // Writes the ending date in row 4 of the value column, one row below the
                    // beginning date, and gives it the same short date format from Localizer.
                    var selSelrng2 = (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range);
                    selSelrng2.Formula = "=CPEDATE()";
                    selSelrng2.NumberFormat = Localizer.DateFormatShort;
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=HEADERTB()";
                }
                else
                {
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, iColumn] as Excel.Range).Value2 = "Period Beginning:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[3, (iColumn + 1)] as Excel.Range).Select();
                    // Same pattern as the type 2 branch, but the beginning date comes from
                    // =CPBDATE() instead of =CYBDATE().
                    var selSelrng = (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range);
                    selSelrng.NumberFormat = Localizer.DateFormatShort;
                    selSelrng.Formula = "=CPBDATE()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, iColumn] as Excel.Range).Value2 = "Period Ending:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[4, (iColumn + 1)] as Excel.Range).Select();
                    var selSelrng2 = (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range);
                    selSelrng2.NumberFormat = Localizer.DateFormatShort;
                    selSelrng2.Formula = "=CPEDATE()";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, iColumn] as Excel.Range).Value2 = "Trial Balance:";
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[5, (iColumn + 1)] as Excel.Range).Select();
                    (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=HEADERTB()";
                }

                (LegacyReportsGlobalVariables.oxlAPP.Cells[6, iColumn] as Excel.Range).Value2 = "Workpaper:";
                (LegacyReportsGlobalVariables.oxlAPP.Range[(LegacyReportsGlobalVariables.oxlAPP.Cells[1, iColumn] as Excel.Range), (LegacyReportsGlobalVariables.oxlAPP.Cells[4, iColumn] as Excel.Range)] as Excel.Range).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
                (LegacyReportsGlobalVariables.oxlAPP.Cells[1, (iColumn + 1)] as Excel.Range).Select();
                (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=HEADERCLIENT()";
                (LegacyReportsGlobalVariables.oxlAPP.Cells[2, (iColumn + 1)] as Excel.Range).Select();
                (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=HEADERENGAGEMENT()";
                (LegacyReportsGlobalVariables.oxlAPP.Cells[6, (iColumn + 1)] as Excel.Range).Select();
                (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range).Formula = "=WPNAME()";
                (LegacyReportsGlobalVariables.oxlAPP.Range[(LegacyReportsGlobalVariables.oxlAPP.Cells[1, (iColumn + 1)] as Excel.Range), (LegacyReportsGlobalVariables.oxlAPP.Cells[6, (iColumn + 1)] as Excel.Range)] as Excel.Range).Select();
                // Bold, italic and left alignment cover rows 1 to 6 of the value column, which
                // matches the six formulas of this layout.
                Excel.Range selrng2 = (LegacyReportsGlobalVariables.oxlAPP.Selection as Excel.Range);
                selrng2.Font.SetBoldSafely(true);
                selrng2.Font.Italic = true;
                selrng2.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

                // On this path iGReportType is 1 or 2, so both merges run, on row 3 with the
                // beginning date and row 4 with the ending date.
                if ((LegacyReportsGlobalVariables.iGReportType == 2) || (LegacyReportsGlobalVariables.iGReportType == 1))
                {
                    MergeTwoCellsForDate(3, 4);
                    MergeTwoCellsForDate(4, 4);
                }
                // The reset makes the next call use the five-row layout unless the caller sets the
                // type again. It is skipped if anything above throws.
                LegacyReportsGlobalVariables.iGReportType = 0;
            }
            catch (Exception e)
            {
                // The exception is traced and swallowed. Cells written before the failure stay on
                // the sheet, and iGReportType keeps its value.
                GaldalinTrace.WriteException(e);
            }

            return result;
        }
    }
}
