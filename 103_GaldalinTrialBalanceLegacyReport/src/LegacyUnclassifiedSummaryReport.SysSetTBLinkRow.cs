/*
 * Two helpers act on a worksheet row through the shared Excel application object, choosing their
 * work from a token such as "G1", "G2", "G3" or "G5". SysSetTBLinkRow hands each recognised row to
 * ProcessTBLinkRow with a level number matching the token. For G3 rows it also moves the caller's
 * row on through Process_JE_in_TB. SysHideRow unhides a G2 or G5 row, or passes it to
 * HideAccounts; both helpers return null.
 */
using Microsoft.Office.Interop.Excel;
using System;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        /// <summary>
        /// RowB is passed by ref because the G3 branch replaces it with the row Process_JE_in_TB
        /// returns, so the caller resumes there; any token other than the four handled leaves the
        /// sheet and RowB unchanged.
        /// </summary>
        private object SysSetTBLinkRow(
            string sTokenCell3B,
            int iType,
            string sGroup,
            string sSubGroup,
            int RowA,
            ref int RowB)
        {
            if (sTokenCell3B == "G3")
            {
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[RowB]).Select();
                this.ProcessTBLinkRow(3, RowB, true, string.Empty, iType);
                // Column 4 of the current row is passed as text, read after ProcessTBLinkRow has
                // run.
                RowB = (int)this.Process_JE_in_TB(RowB, sGroup, sSubGroup, ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, (object)4]).Text.ToString());
            }
            else if (sTokenCell3B == "G1")
            {
                // With iType 5 every G1 row is processed with the flag false; otherwise only rows
                // whose column 2 contains "TOTAL", in any letter case, are processed with the flag
                // true and set bold.
                if (iType == 5)
                {
                    this.ProcessTBLinkRow(1, RowB, false, string.Empty, iType);
                }
                else
                {
                    if (((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, (object)2]).Text.ToString().ToUpper().IndexOf("TOTAL") >= 0)
                    {
                        this.ProcessTBLinkRow(1, RowB, true, string.Empty, iType);
                        ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[RowB]).Font.SetBoldSafely(true);
                    }
                }
                ((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, (object)5]).HorizontalAlignment = (object)XlHAlign.xlHAlignLeft;
            }
            else if (sTokenCell3B == "G2")
            {
                if (iType == 7)
                {
                    // The key is the group, a pipe, then whatever FindAfter returns for the
                    // subgroup relative to the group.
                    this.ProcessTBLinkRow(2, RowB, false, sGroup + "|" + GlobalFunctions.FindAfter(sSubGroup, sGroup), iType);
                }
                else
                {
                    if (((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, (object)2]).Text.ToString().ToUpper().IndexOf("TOTAL") >= 0)
                        this.ProcessTBLinkRow(2, RowB, true, sGroup + "|" + GlobalFunctions.FindAfter(sSubGroup, sGroup), iType);
                }
            }
            else if (sTokenCell3B == "G5")
                this.ProcessTBLinkRow(5, RowB, true, sGroup, iType);
            return null;
        }

        private object SysHideRow(
          int iType,
          string sCell3Token,
          int iRow,
          bool bHideGroup,
          bool bHideAccount)
        {
            try
            {
                if (!string.IsNullOrEmpty(sCell3Token))
                {
                    switch (sCell3Token)
                    {
                        case "G2":
                            // G2 and G5 act alike: a set bHideGroup sends the row to HideAccounts
                            // against Sheet1Right, otherwise the row is made visible.
                            if (bHideGroup)
                            {
                                LegacyReportsStaticFunctions.HideAccounts(iRow, this.Sheet1Right);
                                break;
                            }
                            ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Hidden = (object)false;
                            break;
                        case "G5":
                            if (!bHideGroup)
                            {
                                ((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Hidden = (object)false;
                                break;
                            }
                            LegacyReportsStaticFunctions.HideAccounts(iRow, this.Sheet1Right);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Excel errors are traced and swallowed, so the method still returns null.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }
            return null;
        }
    }
}
