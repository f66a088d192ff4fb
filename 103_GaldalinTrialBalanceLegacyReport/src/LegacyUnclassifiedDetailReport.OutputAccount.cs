/*
 * Writes one row of the unclassified detail report into the Excel sheet reached through
 * LegacyReportsGlobalVariables.oxlAPP, picking cell text by iLevel: 1 for group headers and
 * totals, 2 for subgroup headers and subtotals, 3 for accounts, 5 for blank-subgroup rows. Column
 * 2 holds a key built from the group, subgroup and account strings, column 3 a level tag, and
 * columns 5 and 6 the visible labels. Total, account and level-5 rows also go through
 * ProcessTBLinkRow unless bNoTBLinkRow is true. The shorter overloads only fill in defaults and
 * forward to the full one.
 */
using System;
using Galdalin.CommonLibrary.Office;

namespace Galdalin.TrialBalance.LegacyReports
{
	
	public partial class LegacyUnclassifiedDetailReport : Galdalin.TrialBalance.LegacyReports.LegacyReport
	{
		/// <summary>
		/// mySubGroup is taken by ref but never reassigned here. The return value stays null on
		/// every path.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount, string UID, bool bNoTBLinkRow)
		{
            object functionReturnValue = null;
			if (iLevel == 1) {
				// Only the exact marker "zzzzzTotal" makes a group total. With myGroups "A" and
				// myDescription "Cash", column 5 gets "Total [A] Cash" and column 2 gets
				// 'AzzzzzTotal.
				if (mySubGroup == "zzzzzTotal") {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Total [" + myGroups + "]" + new string(' ', 1) + myDescription;
                    // The leading apostrophe makes Excel store the key as text.
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = "'" + myGroups + "zzzzzTotal";
					if (!bNoTBLinkRow)
					{Microsoft.Office.Interop.Excel.Range argo1 = LegacyReportsGlobalVariables.oxlAPP.Rows[iRow];
					// The row font is captured before ProcessTBLinkRow runs, and bold is applied
					// after that call returns.
					var with1 = argo1.Font;
						ProcessTBLinkRow(1, iRow, true, "", -1);
						with1.SetBoldSafely(true);
					}
				} else {
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Group : [" + myGroups + "] ";
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6].Value2 = myDescription;
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = "'" + myGroups;
				}
                // G1 is written for both the header and the total branch.
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value2 = "G1";
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value2 = UID;
			} else if (iLevel == 2) {
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value2 = "G2";
				// This branch takes subgroups containing "(blank)". A nested "Total" makes it a
				// subtotal row that has no named subgroup.
				if (!(mySubGroup.IndexOf("(blank)") < 0)) {
					if (!(mySubGroup.IndexOf("Total") < 0)) {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Subtotal : None";
						if (!bNoTBLinkRow)
						{Microsoft.Office.Interop.Excel.Range argo2 = LegacyReportsGlobalVariables.oxlAPP.Rows[iRow];
						var with2 = argo2.Font;
							ProcessTBLinkRow(5, iRow, true, myGroups, -1);
                            // Overwrites the G2 tag set above, so a linked blank subtotal is
                            // tagged like a level-5 row.
                            LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value2 = "G5";
							with2.SetBoldSafely(true);
						}
					} else {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Subgroup : None";
					}
                    LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = "'" + myGroups + mySubGroup;
				} else {
					if (!(mySubGroup.IndexOf("Total") < 0)) {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Subtotal" + new string(' ', 1) + "[" + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "Total") + "]" + new string(' ', 1) + myDescription;
						if (!bNoTBLinkRow)
						{Microsoft.Office.Interop.Excel.Range argo3 = LegacyReportsGlobalVariables.oxlAPP.Rows[iRow];
						var with3 = argo3.Font;
							// IndexOf returns 0 only when mySubGroup starts with "zzzzz". In that
							// case the link key drops the group prefix. Otherwise it is myGroups,
							// a "|", and the part before "Total".
							if (mySubGroup.IndexOf("zzzzz") + 1 == 1) {
								ProcessTBLinkRow(iLevel, iRow, true, Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "zzzzzTotal"), -1);
							} else {
								ProcessTBLinkRow(iLevel, iRow, true, myGroups + "|" + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "Total"), -1);
							}
							with3.SetBoldSafely(true);
						}
                        // Subtotal keys end in "zzzzzTotal", matching the shape of the level-1
                        // total key.
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = "'" + myGroups + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "Total") + "zzzzzTotal";
					} else {
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Subgroup : [" + mySubGroup + "]";
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6].Value2 = myDescription;
                        LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = "'" + myGroups + mySubGroup;
					}
				}
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value2 = UID;
			} else if (iLevel == 3) {
                // Account keys concatenate group, subgroup and account, so they share the prefix
                // of their subgroup key.
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = "'" + myGroups + mySubGroup + myAccount;
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1].Value2 = UID;
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6].Value2 = myDescription;
				if (!bNoTBLinkRow)
				{
					ProcessTBLinkRow(iLevel, iRow, true, "", -1);
				}
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value2 = "G3";
			}			else if (iLevel == 5) {
                // Unlike the other levels, this row writes no UID, its key carries no apostrophe,
                // and it is never bolded.
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5].Value2 = "Subgroup: None";
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2].Value2 = myGroups + "(blank)";
                LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3].Value2 = "G5";
				if (!bNoTBLinkRow)
				{
					ProcessTBLinkRow(iLevel, iRow, true, myGroups, -1);
				}
			}
			return functionReturnValue;
		}

		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount, string UID)
		{
			object functionReturnValue = null;
			functionReturnValue = OutputAccount(iLevel, iRow, myDescription, myGroups, ref mySubGroup, myAccount, UID, false);
			return functionReturnValue;
		}

		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount)
		{
			object functionReturnValue = null;
			functionReturnValue = OutputAccount(iLevel, iRow, myDescription, myGroups, ref mySubGroup, myAccount, string.Empty, false);
			return functionReturnValue;
		}

		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup)
		{
			object functionReturnValue = null;
			functionReturnValue = OutputAccount(iLevel, iRow, myDescription, myGroups, ref mySubGroup, string.Empty, string.Empty, false);
			return functionReturnValue;
		}

		/// <summary>
		/// The local is needed because a ref argument must be a variable. With it empty, level 1
		/// writes a group header and level 2 writes "Subgroup : []", since neither IndexOf check
		/// finds a match.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups)
		{
			object functionReturnValue = null;
			string mySubGroup = string.Empty;
			functionReturnValue = OutputAccount(iLevel, iRow, myDescription, myGroups, ref mySubGroup, string.Empty, string.Empty, false);
			return functionReturnValue;
		}

    }

}
