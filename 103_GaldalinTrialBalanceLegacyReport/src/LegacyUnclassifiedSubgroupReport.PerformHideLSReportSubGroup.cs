/*
 * Hides rows of the open Excel report whose subgroups have no accounts, asking the database for an
 * account count for each subgroup. The sheet is read through the shared Excel application in
 * LegacyReportsGlobalVariables. A "-1" found in row 10 sets Sheet1Right, and a -4 found in column
 * A sets Sheet1Bottom. Rows from 13 down are then walked using the row codes in column C: rows
 * under a "G1" row are hidden or shown one by one, and a G1 block with no shown row is hidden
 * whole. Errors are written to GaldalinTrace rather than raised.
 */
using System;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.VB6;
using System.Data;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Always returns null. bHideEmptyAccount only decides, together with bHideEmptyGroups,
        /// whether the walk runs; all hiding depends on bHideEmptyGroups.
        /// </summary>
        private object PerformHideLSReportSubGroup(bool bHideEmptyGroups, bool bHideEmptyAccount)
        {
            try
            {
                int i = 0;
                bool r = false;
                string s = string.Empty;
                string x = string.Empty;
                // y is the current sheet row; the walk starts at row 13, whose column A value and
                // column C text are read first.
                int y = 13;

                var vl = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 1]).Value;

                string wl = Convert.ToString((dynamic)vl);

                var vl1 = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 3]).Text;

                string wl1 = vl1.ToString();

                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[10]).Select();

                // Find returns no range when nothing matches, so Activate throws; the catch logs
                // it and Sheet1Right keeps its earlier value.
                try
                {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find("-1", LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing).Activate();
                    Sheet1Right = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Column;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns["A:A"]).Select();

                // Same pattern for column A searched top to bottom for -4; the matching row
                // becomes Sheet1Bottom, which bounds both loops below.
                try
                {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).Find(-4, LegacyReportsGlobalVariables.oxlAPP.ActiveCell, Excel.XlFindLookIn.xlFormulas, Excel.XlLookAt.xlPart, Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlNext, false, Type.Missing, Type.Missing).Activate();
                    Sheet1Bottom = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                // Nothing happens unless the bottom lies below row 10. Rows 14 to the bottom are
                // first unhidden, so hiding from an earlier run is undone before the flags apply.
                // Conversion.Str puts a leading space before positive numbers, hence the Trim when
                // building range strings here and below.
                if (Sheet1Bottom > 10)
                {
                    ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows["14:" + Conversion.Str(Sheet1Bottom).Trim()]).Hidden = false;
                    if (bHideEmptyGroups || bHideEmptyAccount)
                    {
                        // Stops at the first row whose column A reads "-4", or once y passes
                        // Sheet1Bottom.
                        while (! ( wl == "-4" || y > Sheet1Bottom))
                        {
                            try
                            {
                                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[y]).Select();
                                // r stays true only while no row under the current G1 row has been
                                // found to hold accounts.
                                r = true;
                                if (wl1 == "G1")
                                {
                                    i = y;
                                    y = (int)(y + 1L);
                                    wl1 = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 3]).Text.ToString();

                                    // s is the G1 row's column B text, passed as the group to the
                                    // account count query; i keeps the G1 row for hiding the whole
                                    // block.
                                    s = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[i, 2]).Text.ToString();

                                    // This inner loop ends when it reaches another "G1" row or the
                                    // bottom edge, whichever comes first. On the way out, y is left
                                    // on that row.
                                    while (wl1 != "G1" && y < Sheet1Bottom)
                                    {
                                        if (bHideEmptyGroups)
                                        {
                                            // Only G2 rows pass a subgroup value (their column E
                                            // text); G5 and any other code query with an empty
                                            // subgroup.
                                            if (wl1 == "G2")
                                            {
                                                x = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 5]).Text.ToString();
                                            }
                                            else if (wl1 == "G5")
                                            {
                                                x = string.Empty;
                                            }
                                            else
                                            {
                                                x = string.Empty;
                                            }


                                            // A count of zero or less hides row y; a positive
                                            // count shows it and clears r so the block is kept.
                                            if (AoDB.GetNumberAccountInSubGroup(LegacyReportsGlobalVariables.gConnectionObject, GroupingID, s, x, LegacyReportsGlobalVariables.gTrialBalanceIntID) <= 0)
                                            {
                                                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[y]).Hidden = true;
                                            }
                                            else
                                            {
                                                ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[y]).Hidden = false;
                                                r = false;
                                            }
                                        }

                                        // Moving y and rereading column C happen in every pass,
                                        // even when bHideEmptyGroups is false, so the inner loop
                                        // still reaches its end condition.
                                        y = (int)(y + 1L);
                                        wl1 = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 3]).Text.ToString();
                                    }

                                    // Example: G1 at row 13, rows 14 to 16 with no accounts, next
                                    // G1 at row 17: the inner loop leaves y at 17 and rows "13:18"
                                    // are hidden.
                                    if (r && bHideEmptyGroups)
                                    {
                                        ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Conversion.Str(i).Trim() + ":" + Conversion.Str(y + 1).Trim()]).Hidden = true;
                                    }

                                }

                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }

                            // Moves one row past where the inner loop stopped and rereads columns
                            // C and A for the next loop test.
                            y = (int)(y + 1L);
                            wl1 = ((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 3]).Text.ToString();
                            wl = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[y, 1]).Value);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;

        }
    }
}
