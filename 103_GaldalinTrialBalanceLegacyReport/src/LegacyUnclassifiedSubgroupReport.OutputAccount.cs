/*
 * Writes one trial-balance row into the shared Excel application held in
 * LegacyReportsGlobalVariables.oxlAPP, with the row's layout chosen by iLevel. Level 1 writes a
 * group header or a group total, level 2 a subgroup header or subtotal, level 3 an account line
 * and level 5 a subgroup-none line. Every row gets a level tag such as G1 in column 3 and a key in
 * column 2, and most rows get the UID in column 1. Total rows are bolded and passed to
 * ProcessTBLinkRow unless bNoTBLinkRow is set.
 */
using System;
using GaldalinConvert = Galdalin.CommonLibrary.GaldalinConvert;
using Galdalin.CommonLibrary;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		/// <summary>
		/// Returns null on every path. An iLevel of 4, or any value other than 1, 2, 3 or 5, writes
		/// nothing.
		/// </summary>
		private object OutputAccount(int iLevel, int iRow, string myDescription, string myGroups, ref string mySubGroup, string myAccount, string UID, bool bNoTBLinkRow)
		{
			if (iLevel == 1)
			{
				// Only the exact value "zzzzzTotal" marks a group total. For example, myGroups
				// "100" gives the column 2 key "'100zzzzzTotal". The leading apostrophe makes
				// Excel store the key as text.
				if (mySubGroup == "zzzzzTotal")
				{
					((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Total [" + myGroups + "]" + new string(' ', 1) + myDescription;
					((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + "zzzzzTotal";
					if (!bPropertyOrCreate)
					{
						LegacyReportsStaticFunctions.ColorCell(false, iLevel, (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]);
					}
					if (!bNoTBLinkRow)
					{
						// Uses link level 1 with no group argument. The level 2 and level 5 calls
						// pass myGroups.
						ProcessTBLinkRow(1, iRow, true);
						Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Font, true);
					}
				}
				else
				{
					((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Group : [" + myGroups + "] ";
					((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]).Value2 = myDescription;
					((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups;
					LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5], (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]]);
				}
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G1";
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = UID;
			}
			else if (iLevel == 2)
			{
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G2";
				// Any subgroup containing "(blank)" is shown as "None" rather than by its name.
				if (mySubGroup.IndexOf("(blank)") >= 0)
				{
					// This is a substring test, so any subgroup containing "Total" anywhere is
					// treated as a subtotal.
					if (mySubGroup.IndexOf("Total") >= 0)
					{
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subtotal : None";
						if (!bPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ColorCell(false, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5], (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]]);
						}
						if (!bNoTBLinkRow)
						{
							// Linked blank subtotals use link level 5, and the G2 tag written
							// above is overwritten with G5. Unlinked ones keep G2.
							ProcessTBLinkRow(5, iRow, true, myGroups);
							((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G5";
							Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Font, true);
						}
					}
					else
					{
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subgroup : None";
						// Unlike the other header branch, this colouring ignores
						// bPropertyOrCreate.
						LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5], (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]]);
					}
					((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + mySubGroup;
				}
				else
				{
					if (mySubGroup.IndexOf("Total") >= 0)
					{
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subtotal" + new string(' ', 1) + "[" + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "Total") + "]" + new string(' ', 1) + myDescription;
						if (!bPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ColorCell(false, iLevel, (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]);
						}
						if (!bNoTBLinkRow)
						{
							// IndexOf + 1 == 1 holds only when the subgroup starts with "zzzzz".
							// For example, "zzzzzTotal" gives 0 + 1 = 1, while "ABzzzzzTotal"
							// gives 3 + 1 = 4.
							if (mySubGroup.IndexOf("zzzzz") + 1 == 1)
							{
								// In this case the link key is just what Find_Before returns,
								// without myGroups.
								ProcessTBLinkRow(iLevel, iRow, true, Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "zzzzzTotal"));
							}
							else
							{
								// Other subtotals are linked by a key joined with a pipe, myGroups
								// + "|" + the Find_Before result. For example, "100|" followed by
								// that result.
								ProcessTBLinkRow(iLevel, iRow, true, myGroups + "|" + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "Total"));
							}
							Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Rows[iRow]).Font, true);
						}
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + Galdalin.TrialBalance.Infrastructure.GlobalFunctions.Find_Before(mySubGroup, "Total") + "zzzzzTotal";
					}
					else
					{
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subgroup : [" + mySubGroup + "]";
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]).Value2 = myDescription;
						if (!bPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ColorCell(true, iLevel, LegacyReportsGlobalVariables.oxlAPP.Range[(Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5], (Excel.Range) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]]);
						}
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + mySubGroup;
					}
				}
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = UID;
			}
			else if (iLevel == 3)
			{
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = "'" + myGroups + mySubGroup + myAccount;
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 1]).Value2 = UID;
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 6]).Value2 = myDescription;
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).HorizontalAlignment = Excel.Constants.xlCenter;
				// Work-paper types 5 and 6 link the account row to the trial balance, but only
				// when linking is allowed. All other types fill the work-paper reference columns
				// instead.
				if (iWPType == 6 || iWPType == 5)
				{
					if (!bNoTBLinkRow)
					{
						ProcessTBLinkRow(iLevel, iRow, true);
					}
				}
				else
				{
					ProcessWPRefColumns(iRow);
				}
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G3";
			}
			else if (iLevel == 5)
			{
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Value2 = "Subgroup: None";
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value2 = myGroups + "(blank)";
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 3]).Value2 = "G5";
				// Column 2 here gets no apostrophe prefix, unlike the level 1 to 3 rows, and
				// column 1 gets no UID.
				if (!bNoTBLinkRow)
				{
					ProcessTBLinkRow(iLevel, iRow, true, myGroups);
				}
			}
			return null;
		}
	}
}
