/*
 * Writes Excel formulas into row 13 of the report's columns and fills them down, and freezes panes
 * on the active sheet. For each column, ProcessColumnFormula reads the row-10 header and looks up
 * that header's column definition. It turns the stored formula's numbered parameters into cell
 * references by finding matching row-10 headers. It then writes the result to row 13 and
 * auto-fills it to row Sheet1Bottom + 2.
 */
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using XlAutoFillType = Microsoft.Office.Interop.Excel.XlAutoFillType;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// Stops at the first empty row-10 header. Headers are read from Sheets[iTHSheet + 1], but
        /// the formula is written to the active sheet through oxlAPP.Cells. Always returns null.
        /// </summary>
        private object ProcessColumnFormula(int iTHSheet)
        {
            string parameterText = string.Empty;
            int columnIndex = 0;
            TBSearchResult searchResult = null;
            string formula = string.Empty;
            string headerText = string.Empty;
            int startColumn = 0;
            int parameterCount = 0;
            // Sheet 4 skips one more leading column than the other sheets.
            if (iTHSheet == 4)
            {
                startColumn = this.Sheet1Left + 3;
            }
            else
            {
                startColumn = this.Sheet1Left + 2;
            }
            // The upper bound is only a cap, because the loop also ends at the first blank header.
            for (int column = startColumn; column <= this.Sheet1Left + this.iNumberOfColumns + 1; column++)
            {
                // Convert.ToString turns an empty cell's null Value into an empty string, so the
                // check below catches both.
                headerText = Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[10, column]).Value);
                if (headerText == null || headerText.Length <= 0)
                {
                    break;
                }
                // IndexOf returns -1 when the text is absent, so +1 == 0 means absent. Any header
                // containing "UQ" or "ID" gets no formula.
                if (headerText.IndexOf("UQ") + 1 == 0 && headerText.IndexOf("ID") + 1 == 0)
                {
                    string type = "Columns";
                    // The header text is used as the primary key; a null result means the column
                    // has no definition and is skipped.
                    searchResult = this.g_GlobalTBSearch.Search(ref this.g_oColumnsRS, type, "PrimaryKey", headerText, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    if (searchResult != null)
                    {
                        if (searchResult.Formula.Trim().Length > 0)
                        {
                            // Starting from null means that with zero parameters no formula is
                            // written.
                            formula = null;
                            parameterCount = LegacyReportsStaticFunctions.MaxFormulaPara(searchResult.Formula);
                            for (int parameterIndex = 1; parameterIndex <= parameterCount; parameterIndex++)
                            {
                                // The parameter number, as text, is matched against row-10 headers
                                // to find the column it refers to.
                                parameterText = FormulaHelper.GetParameterAsInt(searchResult.Formula, parameterIndex).ToString();
                                columnIndex = LegacyReportsStaticFunctions.FindColumnInRow10(parameterText);
                                if (parameterIndex == 1)
                                {
                                    formula = "=";
                                    formula = formula + GlobalFunctions.Find_Before(searchResult.Formula, "(") + "(";
                                }
                                // Parameters whose header is not found are dropped.
                                // Conversion.Str(13) yields " 13", so Trim is needed. For example,
                                // parameters found in columns D and F with prefix SUM give
                                // =SUM(D13,F13,.
                                if (columnIndex > 0)
                                {
                                    formula = string.Concat(new string[]
                                    {
                                        formula,
                                        LegacyReportsStaticFunctions.NumToXlLetter(columnIndex).Trim(),
                                        Conversion.Str(13).Trim(),
                                        ","
                                    });
                                }
                            }
                            // A trailing comma exists only if at least one parameter resolved. The
                            // last comma is swapped for ")", giving =SUM(D13,F13).
                            if (formula != null && formula.Length > 0 && Strings.Mid(formula, formula.Length, 1) == ",")
                            {
                                formula = Strings.Mid(formula, 1, formula.Length - 1);
                                formula += ")";
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, column]).Formula = formula;
                            }
                            // Both strings share the column letter, so they differ whenever
                            // Sheet1Bottom + 2 is not 13. With Sheet1Bottom = 11, the formula
                            // already sits in its only row.
                            if (LegacyReportsStaticFunctions.NumToXlLetter(column).Trim() + Conversion.Str(13).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(column).Trim() + Conversion.Str(this.Sheet1Bottom + 2).Trim())
                            {
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, column]).Select();
                                Range selection = (Range)LegacyReportsGlobalVariables.oxlAPP.Selection;
                                // Filling down shifts the relative references, so row 20 gets
                                // =SUM(D20,F20).
                                selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[13, column], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Bottom + 2, column]], XlAutoFillType.xlFillDefault);
                            }
                        }
                    }
                }
            }
            searchResult = null;
            return null;
        }

        private object ProcessProperty(int iType, object bInitHideGroups, bool bInitHideAccounts, bool bInitShowJE, bool bInitPrintBnW)
        {
            try
            {
                // Only the active sheet's index is passed; the method's parameters take no part in
                // this.
                LegacyReportsStaticFunctions.FreezePanes(((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index);
            }
            catch (Exception exception)
            {
                // Errors are traced and shown to the user, not rethrown, so the caller still gets
                // null.
                GaldalinTrace.WriteException(exception);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exception);
            }
            return null;
        }
    }
}
