/*
 * Formats total rows and outline levels on report worksheets, and builds cell formulas, all
 * through the shared Excel application object in LegacyReportsGlobalVariables.oxlAPP. ShowJEDetail
 * changes how many outline levels a sheet shows. SetTotalLine and SetTotalLineForVariance choose
 * top and bottom borders by level and always make the range bold. EPFormulaToExcelFormula turns
 * the numeric parameters of a formula into cell references found through row 10 of the active
 * sheet.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System;
using System.Data;
using System.Drawing;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office;
using static Galdalin.TrialBalance.BL.TBLink.FormulaHelper;

namespace Galdalin.TrialBalance.LegacyReports
{
    public static partial class LegacyReportsStaticFunctions
    {
        /// <summary>
        /// Outline level 2 shows the grouped detail rows and level 1 collapses them, so the bShowJE
        /// flag picks between those two levels.
        /// </summary>
        internal static void ShowJEDetail(int iTHSheet, bool bShowJE, bool bIsRefresh)
        {
            try
            {
                try
                {
                    // A sheet is activated only during a refresh, and sheet 4 is never activated
                    // here.
                    if ((bIsRefresh ? true : false) && ! ((iTHSheet == 4 ? true : false) ? true : false))
                    {

                        ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet]).Activate();
                    }
                }
                catch ( System.Exception excep)
                {
                    // If activation fails, the error is traced and the outline step below still
                    // runs.
                    GaldalinTrace.WriteException(excep);
                }

                ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet]).Outline.ShowLevels(bShowJE ? 2 : 1, System.Type.Missing);
            }
            catch ( System.Exception excep)
            {
                // Any error from the outline call, such as an index with no worksheet, is traced
                // and not rethrown.
                GaldalinTrace.WriteException(excep);
            }
        }

        /// <summary>
        /// Level 1 gets a thin top and a thick double bottom border. Level 2 gets thin continuous
        /// top and bottom borders in the automatic color. Any other level only loses its bottom
        /// border and keeps its top border.
        /// </summary>
        internal static void SetTotalLine(int iLevel, Microsoft.Office.Interop.Excel.Range myRange)
        {
            if ((iLevel == 1 ? true : false) ? true : false)
            {
                // At level 1 only the top border's weight is set, so the line style already on the
                // range stays in place.
                myRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
            }
            else if ((iLevel == 2 ? true : false) ? true : false)
            {
                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlContinuous;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlAutomatic;

                myRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;

                myRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;

                myRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlAutomatic;
            }
            else
            {
                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlLineStyleNone;
            }


            // Bold is applied at every level, including the fallback case.
            myRange.Font.SetBoldSafely(true);
        }

        /// <summary>
        /// Only the bottom edge is cleared; the font and the top border are left as they are.
        /// </summary>
        internal static void SetTotalLineForVarianceDetailLS(Microsoft.Office.Interop.Excel.Range myRange)
        {

            myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlLineStyleNone;
        }

        /// <summary>
        /// At level 2 this draws only a top rule, unlike SetTotalLine. Level 3 clears both edges,
        /// and any other level clears only the bottom edge.
        /// </summary>
        internal static void SetTotalLineForVariance(int iLevel, Microsoft.Office.Interop.Excel.Range myRange)
        {
            if ((iLevel == 1 ? true : false) ? true : false)
            {
                myRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlDouble;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThick;
            }
            else if ((iLevel == 2 ? true : false) ? true : false)
            {
                myRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlContinuous;

                myRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;

                myRange.Borders[XlBordersIndex.xlEdgeTop].ColorIndex = Microsoft.Office.Interop.Excel.Constants.xlAutomatic;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlLineStyleNone;
            }
            else if ((iLevel == 3 ? true : false) ? true : false)
            {
                myRange.Borders[XlBordersIndex.xlEdgeTop].LineStyle = XlLineStyle.xlLineStyleNone;

                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlLineStyleNone;
            }
            else
            {
                myRange.Borders[XlBordersIndex.xlEdgeBottom].LineStyle = XlLineStyle.xlLineStyleNone;
            }


            myRange.Font.SetBoldSafely(true);
        }

        internal static string EPFormulaToExcelFormula(int iRow, int iCol, string sFormula)
        {
            string EPFormulaToExcelFormula = String.Empty;
            string sWork = String.Empty;
            int iFoundCol = 0;
            string sFormulaWork = sFormula;
            int iMaxPara = MaxFormulaPara(sFormula);
            bool bTruncated = false;

            for (int i = 1; i <= iMaxPara; i++)
            {
                sWork = GetParameterAsInt(sFormulaWork, i).ToString();
                // Parameters that parse to 0 or less are skipped and add no reference.
                if(Conversion.Val(sWork)> 0)
                {
                    ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[10]).Select();

                    iFoundCol = FindColumnInRow10(sWork);

                    // The truncation happens once, at the first positive parameter, so later
                    // references are appended after the opening bracket.
                    if (!bTruncated)
                    {
                        bTruncated = true;
                        sFormula = Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(sFormula, "(")+"(";
                    }

                    if (iFoundCol > 0)
                    {
                        // A formula containing DIF gets plain comma-separated references. Any
                        // other formula gets each reference prefixed with "+". For a column letter
                        // L on row 15, DIF adds "L15," and the others add "+L15,".
                        if (sFormulaWork.IndexOf("DIF") >= 0)
                        {
                            // Conversion.Str pads a non-negative number with a leading space, so
                            // the result is trimmed.
                            sFormula = sFormula + NumToXlLetter(iFoundCol).Trim() + Conversion.Str(iRow).Trim() + ",";
                        }
                        else
                        {
                            sFormula =sFormula +"+"+ NumToXlLetter(iFoundCol) + iRow + ",";
                        }
                    }
                }
            }

            // Drops the comma left after the last appended reference.
            if (Microsoft.VisualBasic.Strings.Mid(sFormula, sFormula.Length, 1) == ",")
            {
                sFormula = Microsoft.VisualBasic.Strings.Mid(sFormula, 1, sFormula.Length - 1);
            }

            // When no closing bracket is present, as after truncation, column iCol on row 13 is
            // added as the last argument and the bracket is closed. For example, "X(+L15" becomes
            // "X(+L15,L13)".
            if (sFormula.IndexOf(')') + 1 == 0)
            {
                sFormula = sFormula + "," + NumToXlLetter(iCol) + 13 + ")";
            }

            // The leading "=" makes Excel treat the string as a formula and not as text.
            EPFormulaToExcelFormula = "=" + sFormula;
            return EPFormulaToExcelFormula;
        }
    }
}
