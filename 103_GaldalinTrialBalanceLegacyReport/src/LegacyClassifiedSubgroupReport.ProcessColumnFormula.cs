/*
 * Turns formula definitions stored for report columns into live Excel formulas on row 13 and fills
 * them down to the report bottom. Each header code in row 10 of sheet iTHSheet+1 is looked up in
 * the columns recordset through g_GlobalTBSearch. Each formula parameter is mapped back to a
 * row-10 column, and a cell-reference formula is built from the result. Writes, selection and
 * AutoFill go through oxlAPP's active sheet, so that sheet must be active before calling.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedSubgroupReport : Galdalin.TrialBalance.LegacyReports.LegacyReport
    {
        //--+-----------
        private object ProcessColumnFormula(int iTHSheet)
        {
            try
            {

                string col_txt;
                int col_number=0;

                TBSearchResult srch_result = null;

                string old_txt;
                string val;

                int max_para;
                int i;

                int col_left;
                int counter;


                col_txt = string.Empty;
                col_number = 0;

                srch_result = null;

                old_txt = string.Empty;
                val = string.Empty;

                max_para = 0;
                i = 0;

                col_left = 0;
                counter = 0;

                // Sheet 4 skips one extra leading column compared with the other sheets.
                if (iTHSheet == 4)
                {
                    col_left = Sheet1Left + 3;
                }
                else
                {
                    col_left = Sheet1Left + 2;
                }


                // The upper bound covers iNumberOfColumns columns past Sheet1Left, plus one.
                for (counter = col_left; counter <= Sheet1Left + iNumberOfColumns + 1; counter++)
                {

                    val = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1].Cells.Item[10, counter].Value);
                    // An empty header ends the whole scan (see the break below), so columns after
                    // a gap are never processed.
                    if (val != null && val.Length > 0)
                    {
                        // Headers containing "UQ" or "ID" are skipped and get no formula.
                        if (val.IndexOf("UQ") + 1 == 0 && val.IndexOf("ID") + 1 == 0)
                        {
                            string key = "Columns";
                            srch_result = g_GlobalTBSearch.Search(ref g_oColumnsRS, key, "PrimaryKey", val, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if (srch_result != null)
                            {
                                if (srch_result.Formula.Trim().Length > 0)
                                {
                                    // Each parameter index from 1 to max_para is resolved to a
                                    // header column. When max_para is 0, old_txt stays null and
                                    // nothing is written, but the fill-down below still runs.
                                    max_para = LegacyReportsStaticFunctions.MaxFormulaPara(srch_result.Formula);

                                    old_txt = null;
                                    for (i = 1; i <= max_para; i++)
                                    {
                                        col_txt = Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(srch_result.Formula, i).ToString();
                                        col_number = LegacyReportsStaticFunctions.FindColumnInRow10(col_txt);
                                        if (i == 1)
                                        {
                                            // The prefix is built only on the first parameter,
                                            // from whatever Find_Before returns for the text
                                            // before "(".
                                            old_txt = "=";
                                            old_txt = old_txt + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(srch_result.Formula, "(") + "(";
                                        }

                                        if (col_number > 0)
                                        {
                                            // Str(13) gives " 13", and trimming leaves "13". If
                                            // parameters resolve to columns 4 and 6 and
                                            // NumToXlLetter returns D and F, the text becomes
                                            // "=SUM(D13,F13," before closing.
                                            old_txt = old_txt + LegacyReportsStaticFunctions.NumToXlLetter(col_number).Trim() + Microsoft.VisualBasic.Conversion.Str(13).Trim() + ",";
                                        }

                                    }

                                    if (old_txt != null && old_txt.Length > 0)
                                    {
                                        // The formula is written only if it ends in a comma,
                                        // meaning at least one parameter resolved. "=SUM(" alone
                                        // is discarded.
                                        if (Strings.Mid(old_txt, old_txt.Length, 1) == ",")
                                        {
                                            old_txt = Strings.Mid(old_txt, 1, old_txt.Length - 1);
                                            old_txt = old_txt + ")";
                                            // Cells without a sheet qualifier target the active
                                            // sheet, not necessarily the one row 10 was read from.
                                            LegacyReportsGlobalVariables.oxlAPP.Cells[13, counter].Formula = old_txt;
                                        }
                                    }

                                    //  fill down the written formula
                                    if (LegacyReportsStaticFunctions.NumToXlLetter(counter).Trim() + Microsoft.VisualBasic.Conversion.Str(13).Trim() != LegacyReportsStaticFunctions.NumToXlLetter(counter).Trim() + Microsoft.VisualBasic.Conversion.Str(Sheet1Bottom + 2).Trim())
                                    {
                                        // select copy row
                                        LegacyReportsGlobalVariables.oxlAPP.Cells[13, counter].Select();
                                        // paste in subject range
                                        LegacyReportsGlobalVariables.oxlAPP.Selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[13, counter], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, counter]], global::Microsoft.Office.Interop.Excel.XlAutoFillType.xlFillDefault);

                                    }

                                }

                            }

                        }

                    }
                    else
                    {
                        // Stops at the first blank header rather than skipping it.
                        break;
                    }

                }

                srch_result = null;

            }
            catch (Exception)
            {
                throw;
            }


            // Always returns null. Exceptions are rethrown unchanged by the catch above.
            return null;
        }
    }
}
