/*
 * Copies rows from the second worksheet, starting at RowA, into the fourth worksheet at RowB, and
 * stops at the first source row whose column B is empty. Rows coded JE in column C are skipped.
 * Every other copied row is handled by its column C group code: G1 sets the current main row or
 * emits a total, G2 sets the main row number and links the row, G3 emits a sub account and its
 * journal entries, and G5 emits a blank entry. Unless iType is 5, a -4 marker in column A closes
 * the output.
 */
using System;
using System.Data;
using System.Windows.Forms;
using PostSharp.Patterns.Contracts;
using PostSharp.Patterns.Diagnostics;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Microsoft.Office.Core;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.Enum;
using Galdalin.Common.UpgradeHelpers;
using Galdalin.Common.UpgradeHelpers.VB6.VisualBasic;
using Microsoft.CSharp.RuntimeBinder;
using Galdalin.CommonLibrary.Attributes;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// The result is always null. Exceptions are traced and swallowed, so the caller cannot
        /// tell from the return value whether the copy finished.
        /// </summary>
        private object ProcessRestGroupsinSheet1(int iType, int RowA, int RowB)
        {
            try
            {
                // These values carry over between rows. mainrow comes from the latest G1 row,
                // mainrownum from the latest G2 row or a total or blank marker, and the sub values
                // from the latest G3 row.
                string mainrow = String.Empty, mainref = String.Empty, mainrownum = String.Empty, subref = String.Empty, subrownum = String.Empty;

                while (Convert.ToString((LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Cells[RowA, 2].Text) != null && Convert.ToString((LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Cells[RowA, 2].Text).Length > 0)
                {
                    // Convert.ToString turns an empty cell into an empty string, so only a literal
                    // JE value is skipped.
                    if (Convert.ToString((LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Cells[RowA, 3].Value) != "JE")
                    {
                        (LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as _Worksheet).Activate();
                        (LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as Worksheet).Rows[RowA, System.Type.Missing].Copy();
                        (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as _Worksheet).Activate();
                        (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as Worksheet).Rows[RowB, System.Type.Missing].Insert();

                        // Application-level Cells resolves against the active sheet. That is the
                        // fourth sheet after the Activate above, so these checks read the row just
                        // inserted at RowB.
                        if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3].Value) == "G3")
                        {
                            subref = (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as Worksheet).Cells[RowB, 5].Text as string;
                            subrownum = (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as Worksheet).Cells[RowB, 1].Text as string;
                            mainref = (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as Worksheet).Cells[RowB, 6].Text as string;
                            OutputAccount(3, RowB, mainref, mainrow, ref mainrownum, subref, subrownum, false);
                            // Process_JE_in_TB returns the row to continue from. Any rows it adds
                            // therefore move RowB before the increment at the end of the loop.
                            RowB = Process_JE_in_TB(RowB, mainrow, mainrownum, LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 4].Text.ToString());
                        }
                        else if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3].Value) == "G1")
                        {
                            // Upper-casing makes the match case-insensitive, so both "Sub total"
                            // and "TOTAL ASSETS" count as totals.
                            if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5].Value).ToUpper().IndexOf("TOTAL") >= 0)
                            {
                                mainrownum = "zzzzzTotal";
                                OutputAccount(1, RowB, mainref, mainrow, ref mainrownum, subref, subrownum, false);
                            }
                            else
                            {
                                // Either branch yields the column B text. Later G2 and G3 rows
                                // pass it on as the main row.
                                mainrow = ((LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text as string).Length == 0) ? "" : (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text as string);
                            }
                        }
                        else if (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3].Text.ToString() == "G2")
                        {
                            mainrownum = ((LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text as string).Length == 0) ? "" : (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text as string);
                            // SysSetTBLinkRow takes RowB by ref and may move it. The text format
                            // is then applied to column E of whichever row is current afterwards.
                            SysSetTBLinkRow("G2", iType, mainrow, mainrownum, RowA, ref RowB);
                            (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 5] as Microsoft.Office.Interop.Excel.Range).NumberFormat = "@";
                        }
                        else if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 3].Value) == "G5")
                        {
                            // This match is case-sensitive, so only a lowercase "blank" in column
                            // B produces the (blank) output.
                            if (Convert.ToInt32((LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 2].Text as string).IndexOf("blank")) >= 0)
                            {
                                mainrownum = "(blank)";
                                OutputAccount(5, RowB, mainref, mainrow, ref mainrownum, subref, subrownum, false);
                            }
                        }
                    }
                    else
                    {
                        // A JE row moves RowA on by one and leaves RowB where it was.
                        RowA = RowA + 1;
                        continue;
                    }

                    // For copied rows both counters advance together, which keeps each source row
                    // paired with the next insert position.
                    RowB = RowB + 1;
                    RowA = RowA + 1;
                }
                (LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as _Worksheet).Select();
                if (iType != 5)
                {
                    // RowB - 1 is the last row written. If it already holds a -4 marker, that row
                    // is deleted and RowB steps back, so only one marker remains after the final
                    // account.
                    if (Convert.ToString((LegacyReportsGlobalVariables.oxlAPP.Sheets[4] as Worksheet).Cells[RowB - 1, 1].Value) == "-4")
                    {
                        (LegacyReportsGlobalVariables.oxlAPP.Rows[RowB - 1, System.Type.Missing] as Microsoft.Office.Interop.Excel.Range).Delete();
                        RowB = RowB - 1;
                    }
                    (LegacyReportsGlobalVariables.oxlAPP.Cells[RowB, 1] as Microsoft.Office.Interop.Excel.Range).Value2 = "-4";
                }
                (LegacyReportsGlobalVariables.oxlAPP.Sheets[2] as _Worksheet).Activate();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }
    }
}
