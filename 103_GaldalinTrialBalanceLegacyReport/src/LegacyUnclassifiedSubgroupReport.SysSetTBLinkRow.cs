/*
 * Routes one worksheet row to ProcessTBLinkRow based on a token string (G3, G1, G2 or G5), picking
 * a level number, a boolean flag and a key built from the group and subgroup. The G3 path then
 * calls Process_JE_in_TB, and the row number it returns is written back through RowB. Any other
 * token leaves the row untouched. The method always returns null.
 */
using System;
using PostSharp.Aspects;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Infrastructure;
using LegacyReports.ModuleBL;
using Galdalin.TrialBalance.DataAccess;
using System.Windows.Forms;


namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// RowB is passed by ref because the G3 branch can move the caller's current row.
        /// </summary>
        private object SysSetTBLinkRow(string sTokenCell3B, int iType, string sGroup, string sSubGroup, int RowA, ref int RowB)
        {
            if (sTokenCell3B == "G3")
            { // Grand Total
                LegacyReportsGlobalVariables.oxlAPP.Rows[RowB].Select();
                // Runs before Process_JE_in_TB, which reads the column 4 text of the same row.
                ProcessTBLinkRow(3, RowB, true, "", iType);
                //Year Total
                RowB = Process_JE_in_TB(RowB, sGroup, sSubGroup, LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 4].Text.ToString());
            }
            else if (sTokenCell3B == "G1")
            {
                // With type 5, every G1 row is processed with flag false. Otherwise only rows
                // whose column 2 text contains "TOTAL" in any case are processed, and those rows
                // are also bolded.
                if (iType != 5)
                {
                    if (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text.ToString().ToUpper().IndexOf("TOTAL") >= 0)
                    {
                        ProcessTBLinkRow(1, RowB, true, "", iType);
                        Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely((Microsoft.Office.Interop.Excel.Font)LegacyReportsGlobalVariables.oxlAPP.Rows[RowB].Font, true);
                    }
                }
                else
                {
                    ProcessTBLinkRow(1, RowB, false, "", iType);
                }
                // Applies to every G1 row, whether or not it was processed.
                LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5].HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
            }
            else if (sTokenCell3B == "G2")
            {
                // Same split as G1, but keyed on type 7, and no bolding.
                if (iType != 7)
                {
                    if (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text.ToString().ToUpper().IndexOf("TOTAL") >= 0)
                    {
                        // Key is the group, a pipe, then FindAfter(sSubGroup, sGroup). For
                        // example, group "Assets" gives "Assets|" followed by that result.
                        ProcessTBLinkRow(2, RowB, true, sGroup + "|" + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.FindAfter(sSubGroup, sGroup), iType);
                    }
                }
                else
                {
                    ProcessTBLinkRow(2, RowB, false, sGroup + "|" + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.FindAfter(sSubGroup, sGroup), iType);
                }

            }
            else if (sTokenCell3B == "G5")
            {
                // Uses the group alone as the key, with flag true for every type.
                ProcessTBLinkRow(5, RowB, true, sGroup, iType);
            }

            return null;
        }
    }
}
