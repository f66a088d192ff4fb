/*
 * Merges the rows of worksheet 2 into worksheet 4 from row 14 down, using two cursors: lRow on
 * sheet 2 and lCurrentRow on sheet 4. When the column-2 codes match, the sheet-4 row is linked in
 * place. When they differ, the sheet-2 row is copied in as a new row, or the sheet-4 row is
 * deleted when the sheet-2 code is blank or "-4". Rows whose tag is in the axis chosen by iType
 * open and close sub-group ranges, which are totalled in pairs. A "-4" in sheet-4 column 1 passes
 * the rest to ProcessRestGroupsinSheet1 and ends the loop.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Excel = Microsoft.Office.Interop.Excel;
using Word = Microsoft.Office.Interop.Word;
using Office = Microsoft.Office.Core;
using Galdalin.Common.Shared;
using Galdalin.TrialBalance.DataAccess;
using System.Data.SqlClient;
using Galdalin.TrialBalance.DataAccess.Reports;
using Galdalin.TrialBalance.DataAccess.Data;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Messaging.Logging;
using System.Data;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{

		/// <summary>
		/// Returns null on every path; callers get nothing back, and exceptions are only traced.
		/// </summary>
		private object SysLSNSheet2(int iType)
		{
			try
			{
			string sCurrentCalcDataGL = "";
			string strBSGroup = "";
			string sCurrentGLDescrip = "";
			int lRow = 0;
			int lCurrentRow = 0;
			
			string sCurrentSubGroupGL = "";
			string sCurrentDescriptGL = "";
			string sCalc_DataControlTotal = string.Empty;
			string Version = "";
			string sCurrentCalcDataDescription = "";
			string ClassifyAXIS = "";

			bool bfirstTotalALsSUBGroup = false;
			int lFirstTotalLsSubGroup = 0;
			int LsSubGroupLastRow = 0;

			// Picks which column-3 tags count as sub-group boundaries: "G1" for type 7 and "G2,G5"
			// for type 6. Any other type leaves it empty, so no sub-group totals are made.
			if (iType == 7)
			{
				ClassifyAXIS = "G1";
			}
			else if (iType == 6)
			{
				ClassifyAXIS = "G2,G5";
			}

			// Each workbook property is read only if it exists; otherwise the default ("" or
			// false) stays in force.
			if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Version"))
			{
				Version = Convert.ToString(((Office.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["Version"].Value);
			}
			bool bHideEmptyAccounts = false;
			if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyAccounts"))
			{
				bHideEmptyAccounts = Convert.ToBoolean(((Office.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyAccounts"].Value);
			}
			bool bHideEmptyGroups = false;
			if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyGroups"))
			{
				bHideEmptyGroups = Convert.ToBoolean(((Office.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["bHideEmptyGroups"].Value);
			}
			// Both cursors start at row 14 and are not tied to each other. A deletion or a "JE"
			// row moves only one cursor, and the ref calls may move lCurrentRow further.
			lRow = 14;
			lCurrentRow = 14;
			((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
			while (true)
			{
				sCurrentCalcDataGL = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 2]).Text);
				sCurrentCalcDataDescription = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 3]).Text.ToString().Trim());
				((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[lRow]).Select();
				string currentLvsAccountCode = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 2]).Value);

				// IndexOf + 1 == 0 means "Total" does not occur in the code. The last G1 and G2
				// codes seen are remembered, so every later row can be linked to its current
				// group.
				if (!String.IsNullOrEmpty(currentLvsAccountCode) && currentLvsAccountCode.IndexOf("Total") + 1 == 0)
				{
					if (sCurrentCalcDataDescription == "G1")
					{
						sCurrentSubGroupGL = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 2]).Text.ToString());
					}
					if (sCurrentCalcDataDescription == "G2")
					{
						sCurrentDescriptGL = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 2]).Text.ToString());
					}
				}

				UpdateReportDescription(lRow, lCurrentRow);
				((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Select();
				strBSGroup = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[lCurrentRow, 2]).Value);

				// Cells here means the active sheet, which the Select just above makes sheet 4. A
				// "-4" in column 1 marks the end of the rows this loop merges.
				if (Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[lCurrentRow, 1]).Value) != "-4")
				{
					if (!String.IsNullOrEmpty(strBSGroup))
					{
						// Reached only when strBSGroup is not empty, so this break fires only when
						// strBSGroup is whitespace and the sheet-2 code is blank.
						if (string.IsNullOrWhiteSpace(sCurrentCalcDataGL) && string.IsNullOrWhiteSpace(strBSGroup))
						{
							break;
						}

						if (sCurrentCalcDataGL == strBSGroup)
						{
							sCurrentGLDescrip = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 3]).Value);
							SysSetTBLinkRow(sCurrentGLDescrip, iType, sCurrentSubGroupGL, sCurrentDescriptGL, lRow, ref lCurrentRow);
							// The "? -1 : 0" mask is needed because IndexOf("") is 0, which would
							// make an empty tag match. For example, with "G2,G5" and tag "G5", 3 +
							// 1 = 4 and 4 & -1 = 4 > 0, so it matches. Any substring of
							// ClassifyAXIS qualifies.
							if ((ClassifyAXIS.IndexOf(sCurrentCalcDataDescription) + 1 & (sCurrentCalcDataDescription != string.Empty ? -1 : 0)) > 0)
							{
								// The first match records the row after it as the start of a
								// range. The next match closes the range at the row before it,
								// totals it and resets the flag, so boundaries pair up in order.
								if (!bfirstTotalALsSUBGroup)
								{
									bfirstTotalALsSUBGroup = true;
									lFirstTotalLsSubGroup = lCurrentRow + 1;
								}
								else
								{
									bfirstTotalALsSUBGroup = false;
									LsSubGroupLastRow = lCurrentRow - 1;

									ProcessSUBColumnTotalLSSubGroup(ref lCurrentRow, lFirstTotalLsSubGroup, LsSubGroupLastRow);
								}
							}
							// Both rows were consumed, so both cursors move on.
							lRow++;
							lCurrentRow++;
						}
						else if (sCurrentCalcDataGL == "-4" || String.IsNullOrEmpty(sCurrentCalcDataGL))
						{
							((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[lCurrentRow]).Delete();
						}
						else
						{
							// Sheet 2 has a code that sheet 4 lacks at this point. A "JE" tag
							// skips the sheet-2 row, advancing only lRow, and sheet-4 row
							// lCurrentRow is compared again with the next sheet-2 row.
							sCalc_DataControlTotal = Convert.ToString(((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Cells[lRow, 3]).Value);

							if (sCalc_DataControlTotal != "JE")
							{
								((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[lCurrentRow]).Insert();
								((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[lCurrentRow]).Font.SetBoldSafely(false);
								((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Select();
								Excel.Worksheet oWS = (Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2];
								Excel.Range rng = (Excel.Range)oWS.Cells[lRow, 1];
								// Columns 1 to 7 of the sheet-2 row are copied into the blank row
								// just inserted at lCurrentRow. Sheet 4 must be active for the
								// Paste below to land there.
								oWS.get_Range(rng, (Excel.Range)oWS.Cells[lRow, 7]).Copy();
								((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();

								Excel.Worksheet oWS2 = (Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4];
								Excel.Range rng2 = (Excel.Range)oWS2.Cells[lCurrentRow, 1];
								oWS2.get_Range(rng2, (Excel.Range)oWS2.Cells[lCurrentRow, 7]).Select();
								((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Paste();

								// Reads the pasted row on sheet 4, which is active after the
								// paste, rather than reading sheet 2.
								sCurrentGLDescrip = Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[lCurrentRow, 3]).Value);

								SysSetTBLinkRow(sCurrentGLDescrip, iType, sCurrentSubGroupGL, sCurrentDescriptGL, lRow, ref lCurrentRow);

								SysHideRow(iType, sCurrentGLDescrip, lCurrentRow, bHideEmptyGroups, bHideEmptyAccounts);
								if ((ClassifyAXIS.IndexOf(sCurrentCalcDataDescription) + 1 & (sCurrentCalcDataDescription != string.Empty ? -1 : 0)) > 0)
								{
									if (!bfirstTotalALsSUBGroup)
									{
										bfirstTotalALsSUBGroup = true;
										lFirstTotalLsSubGroup = lCurrentRow + 1;
									}
									else
									{
										bfirstTotalALsSUBGroup = false;
										LsSubGroupLastRow = lCurrentRow - 1;

										ProcessSUBColumnTotalLSSubGroup(ref lCurrentRow, lFirstTotalLsSubGroup, LsSubGroupLastRow);
									}
								}

								lRow++;
								lCurrentRow++;
							}
							else
							{
								// Only the sheet-2 cursor moves, so the same sheet-4 row is
								// compared again on the next pass.
								lRow++;
							}

							((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Activate();
						}
					}
					else
					{
						// The sheet-4 row has no group code. A "G4" row is deleted without moving
						// the cursor, so the next row shifts up into lCurrentRow. Other rows are
						// kept and skipped.
						if (((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Cells[lCurrentRow, 3]).Text.ToString() == "G4")
						{
							((Excel.Range)((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Rows[lCurrentRow]).Delete();
						}
						else
						{
							// When Version parses to 1.9, the empty sheet-4 code cell is filled
							// with the current sheet-2 code. Only lCurrentRow advances.
							if (UpgradeHelpers.VB6.Utils.StringsHelper.ToDoubleSafe(Version) == 1.9)
							{
								((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[lCurrentRow, 2]).Value2 = sCurrentCalcDataGL;
							}
							lCurrentRow++;
						}
					}
				}
				else
				{
					// The end marker on sheet 4 was reached. The remaining sheet-2 rows are handed
					// over from the current positions of both cursors.
					ProcessRestGroupsinSheet1(iType, lRow, lCurrentRow);

					break;
				}
			}

			// After the merge, the workbook's Version custom property is set to 40 when its string
			// form differs from "40".
			if (40.ToString() != Convert.ToString((object)((Office.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["Version"]))
			{
				((Office.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["Version"].Value = 40;
			}

			((Excel._Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[4]).Activate();
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
			}
			return null;
		}
    }
}
