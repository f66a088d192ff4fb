/*
 * Turns a sheet of group and subgroup names into report rows. Each group named in column 5 gets
 * its own header row. Each subgroup name below it is moved from column 6 into column 5 and looked
 * up in the Grouping table. Group total rows are tagged and followed by an inserted spacer row.
 * Lookup results give the UID written to column 1, and column 2 gets a text key built from the
 * names. Rows are inserted and deleted in place, so Sheet1Bottom is updated as rows are inserted,
 * and link rows come from ProcessTBLinkRow unless bNoTBLinkRow is set.
 */
#pragma warning disable CS0108, CS0114, CS0162, CS0219, CS1030, CS1058, CS1522, CS1587
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
namespace Galdalin.TrialBalance.LegacyReports
{

    public partial class LegacyUnclassifiedSubgroupReport : Galdalin.TrialBalance.LegacyReports.LegacyReport
    {
        /// <summary>
        /// Returns the row index reached after the scan. Excel is reached only through
        /// LegacyReportsGlobalVariables.oxlAPP, so the sheet that is active on entry is the one
        /// reshaped.
        /// </summary>
        private int ProcessLSSubGroup(int iStartRow, bool bNoTBLinkRow = false)
        {
            int odGproupRow = 0;
            string sValue = String.Empty;
            string sOldValue = String.Empty;
            string tbName = String.Empty;
            TBSearchResult tbsr = null;
            string[] sSearchKeys = null;
            int lKeys = 0;
            int ctr = iStartRow;
            string sTableName = "Grouping";
            // The scan covers rows up to Sheet1Bottom + 1. Sheet1Bottom grows with each row
            // insert, so the bound follows the sheet; for example, with Sheet1Bottom 40, one
            // insert lets the scan run to row 42.
            while (Sheet1Bottom + 2 > ctr)
            {
                if (Strings.Len(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Text) > 0)
                {
                    sValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value);
                    // A group's total row also has text in column 5, so the part before " Total"
                    // is used as the group key for that row.
                    if (sValue.IndexOf("Total") >= 0)
                    {
                        sValue = Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(sValue, " Total");
                    }
                    sSearchKeys = new string[]{String.Empty, String.Empty};
                    sSearchKeys[0] = GroupingID.ToString();
                    sSearchKeys[1] = sValue;
                    sTableName = "Grouping";
                    // Group-level lookup by GroupingID and group name; tbName stays empty when
                    // nothing matches, and tbsr is reused below for the header row's UID.
                    tbsr = g_GlobalTBSearch.Search(ref g_oGroupingRS, sTableName, "Groups", GroupingID, sValue, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                    tbName = (tbsr != null) ? tbsr.Name : String.Empty;
                    // Walks down the group's rows for as long as column 6 holds a subgroup name.
                    while (Strings.Len(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6].Text) > 0)
                    {
                        // Holds on a row that still carries the group name in column 5. A row is
                        // inserted below it and the subgroup cells move down, which leaves this
                        // row free to become the group header.
                        if (Strings.Len(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value)) > 0)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Rows[(ctr + 1), Type.Missing].Insert();
                            Sheet1Bottom = Sheet1Bottom + 1;
                            // Conversion.Val reads the leading number of the version string, so
                            // "12.0" gives 12 and takes the Cut/Select/Paste path, while "16.0"
                            // gives 16 and uses Cut with a destination range.
                            if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 14)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, (5 + (iNumberOfColumns + 1))]].Cut();
                                LegacyReportsGlobalVariables.oxlAPP.Cells[(ctr + 1), 6].Select();
                                LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Paste();
                            }
                            else
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, (5 + (iNumberOfColumns + 1))]].Cut(LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[(ctr + 1), 6], LegacyReportsGlobalVariables.oxlAPP.Cells[(ctr + 1), (5 + (iNumberOfColumns + 1))]]);
                            }
                            // Writes the group header on the row just vacated; the following ctr++
                            // moves onto the row holding the moved subgroup data.
                            OutputAccount(1, ctr, tbName, sValue, ref sOldValue, String.Empty, String.Empty, bNoTBLinkRow);
                            if (tbsr != null)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 1].Value2 = tbsr.UID;
                            }
                            ctr++;
                        }
                        // Shifts the subgroup name from column 6 into column 5 so the name sits in
                        // the same column as group names.
                        if (Conversion.Val(LegacyReportsGlobalVariables.oxlAPP.Version) < 14)
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6], LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6]].Cut();
                            LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5], LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5]].Select();
                            LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Paste();
                        }
                        else
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value2 = LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6].Value;
                            LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6].Clear();
                        }
                        // A "(blank)" subgroup is kept without a lookup, labelled "Subgroup: None"
                        // and coded G5, with lKeys set to 5 for its link row.
                        if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value) == "(blank)")
                        {
                            LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value2 = "Subgroup: None";
                            LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 2].Value2 = sValue + "(blank)";
                            LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 3].Value2 = "G5";
                            lKeys = 5;
                        }
                        else
                        {
                            // Grows the key array to three entries for the group-plus-subgroup
                            // lookup.
                            sSearchKeys = UpgradeHelpers.VB6.Utils.ArraysHelper.RedimPreserve<string[]>(sSearchKeys, new int[]{3});
                            sOldValue = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value);
                            sSearchKeys[0] = GroupingID.ToString();
                            sSearchKeys[1] = sValue;
                            sSearchKeys[2] = sOldValue;
                            lKeys = 2;
                            sTableName = "Grouping";
                            tbsr = g_GlobalTBSearch.Search(ref g_oGroupingRS, sTableName, "Groups", GroupingID, sValue, sOldValue, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
                            if (tbsr != null)
                            {
                                LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 1].Value2 = tbsr.UID;
                                // The leading apostrophe makes Excel store the concatenated group
                                // and subgroup names as text.
                                LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 2].Value2 = "'" + sValue + sOldValue;
                                LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 6].Value2 = tbsr.Name;
                                LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 3].Value2 = "G2";
                            }
                            else
                            {
                                // No matching subgroup, so the row is removed; stepping ctr back
                                // by one means the ctr++ below lands on the row that moved up into
                                // this position.
                                LegacyReportsGlobalVariables.oxlAPP.Rows[ctr, Type.Missing].Delete();
                                ctr = ctr - 1;
                            }
                        }
                        //bNoTBLinkRow is used to not display the links to the TB Balances using Link Symbols.
                        if (!bNoTBLinkRow)
                        {
                            // Subgroup rows (lKeys 2) link by subgroup name, and other rows link
                            // by group name.
                            if (lKeys == 2)
                            {
                                ProcessTBLinkRow(lKeys, ctr, false, sOldValue);
                            }
                            else
                            {
                                ProcessTBLinkRow(lKeys, ctr, false, sValue);
                            }
                        }
                        ctr++;
                    }
                }
                // A total row ends a group. Its column 2 key starts with the group name, and
                // "zzzzz" places it after that group's subgroup keys in a text ordering.
                if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value) != null && Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 5].Value).IndexOf("Total") >= 0)
                {
                    //Total subgroup line: "Total (Group)" for each parent group.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 2].Value2 = sValue + "zzzzzTotal";
                    LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 3].Value2 = "G1";
                    ProcessTotalRowBoarder(1, ctr, true);
                    if (!bNoTBLinkRow)
                    {
                        ProcessTBLinkRow(1, ctr, true, sValue);
                        ExtensionFunctions_ExcelFont.SetBoldSafely(LegacyReportsGlobalVariables.oxlAPP.Rows[ctr, Type.Missing].Font, true);
                    }
                    // Inserts a spacer row under the total and gives it a key such as
                    // "AssetszzzzzTotal(blank)1", then counts the new row in Sheet1Bottom.
                    LegacyReportsGlobalVariables.oxlAPP.Rows[(ctr + 1), Type.Missing].Insert();
                    ctr++;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[ctr, 2].Value2 = sValue + "zzzzzTotal(blank)" + ((1));
                    Sheet1Bottom = Sheet1Bottom + 1;
                }
                ctr++;
            };
            // Marks the row after the last data row with -4 in column 1 and hides it.
            LegacyReportsGlobalVariables.oxlAPP.Cells[(Sheet1Bottom + 2), 1].Value2 = -4;
            LegacyReportsGlobalVariables.oxlAPP.Rows[(Sheet1Bottom + 2), Type.Missing].Hidden = true;
            // Returns where the scan stopped, which is past Sheet1Bottom + 1 once the loop ends.
            odGproupRow = ctr;
            tbsr = null;
            return odGproupRow;
        }
    }
}
