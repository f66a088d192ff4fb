/*
 * Writes group, group-total and subgroup rows into an Excel worksheet at a moving row cursor,
 * RowB, with each row keyed by a text ID in column 1. Each method first passes its key to
 * InsertOldRow. A positive result reuses the row it found; otherwise a blank row is inserted at
 * RowB and gets the key and a level code in column 3. The labels in columns 5 and 6 are written in
 * both cases, then RowB advances. InsertGroupRow returns the group key that InsertGroupRowTotal
 * needs for its sums, and rowAdded keeps each subgroup to one pass per run.
 */
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.ScalarRepositories;
using Galdalin.TrialBalance.BL.ScalarRepositories.ReportRepositories;
using PostSharp.Aspects.Advices;
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using UpgradeHelpers.VB6.DB.ADO;
using VB = Microsoft.VisualBasic;
using Object = System.Object;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport:LegacyReport
	{
		string InsertGroupRow(ADORecordSetHelper rsPivot, ReportSubGrp tGrp, Excel.Worksheet Sheet4, ref int RowB, int nUnderline = 0)
		{
			string sRowTotGrp;
			
			string insertGroupRow = string.Empty;
			sRowTotGrp = string.Empty;
			// The account class joins the key only when it differs from the group's own class. For
			// example, sGrpUID "12", sAccClassUID "3" and sGrpAC "5" give "G_12_3"; when the
			// classes match, the key is "G_12".
			if (tGrp.sGrpAC != tGrp.sAccClassUID)
			{
				sRowTotGrp = "G_" + tGrp.sGrpUID + "_" + tGrp.sAccClassUID;
			}
			else
			{
				sRowTotGrp = "G_" + tGrp.sGrpUID;
			}
			// RowB is passed by ref, so InsertOldRow may move the cursor before anything is
			// written here.
			int nRow = InsertOldRow(Sheet4, ref RowB, sRowTotGrp);
			if (! (nRow > 0))
			{
				((Excel.Range) ( Sheet4.Rows[RowB]) ).Insert();
				((Excel.Range) ( Sheet4.Rows[RowB]) ).ClearFormats();
				Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(((Excel.Range) ( Sheet4.Rows[RowB]) ).Font, true);
				((Excel.Range) ( Sheet4.Cells[RowB,1]) ).Value2 = sRowTotGrp;
				((Excel.Range) ( Sheet4.Cells[RowB,2]) ).Value2 = tGrp.sRootID1;
				((Excel.Range) ( Sheet4.Cells[RowB,3]) ).Value2 = "G1";
				// A newly inserted row moves the cursor by exactly one.
				nRow = 1;
				// Only a newly inserted row gets this colouring of columns 5–6; a reused row keeps
				// its existing formats.
				LegacyReportsStaticFunctions.ColorCell(true, 1, Sheet4.Range[(Excel.Range) Sheet4.Cells[RowB,5], (Excel.Range) Sheet4.Cells[RowB,6]]);
			}
			((Excel.Range) ( Sheet4.Cells[RowB,5]) ).Value2 = "Group:[" + tGrp.sRootID1 + "]";
			((Excel.Range) ( Sheet4.Cells[RowB,6]) ).Value2 = tGrp.sGrpName;
			RowB += nRow;

			// The caller passes this key to InsertGroupRowTotal as sRowTotGrp, so the group row
			// must be written before its total.
			insertGroupRow = sRowTotGrp;
			return insertGroupRow;
		}

		string InsertGroupRowTotal(ReportSubGrp tGrp, Excel.Worksheet Sheet4, ref int RowB, string sRowTotGrp)
		{
			string insertGroupRowTotal = string.Empty;
			bool bFirstRun = false;
			insertGroupRowTotal = string.Empty;
			bFirstRun = false;
			// The total key mirrors the group key with "_T" appended, for example "G_12_3_T", so
			// it never matches the group row itself.
			if (tGrp.sGrpAC != tGrp.sAccClassUID)
			{
				insertGroupRowTotal = "G_" + tGrp.sGrpUID + "_" + tGrp.sAccClassUID + "_T";
			}
			else
			{
				insertGroupRowTotal = "G_" + tGrp.sGrpUID + "_T";
			}
			int nRow = InsertOldRow(Sheet4, ref RowB, insertGroupRowTotal);
			// Prevent multiple totals of the same group
			if (! (nRow > 0))
			{
				((Excel.Range) ( Sheet4.Rows[RowB]) ).Insert();
				((Excel.Range) ( Sheet4.Rows[RowB]) ).ClearFormats();
				Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(((Excel.Range) ( Sheet4.Rows[RowB]) ).Font, true);
				((Excel.Range) ( Sheet4.Cells[RowB,1]) ).Value2 = insertGroupRowTotal;
				((Excel.Range) ( Sheet4.Cells[RowB,3]) ).Value2 = "G1";
				// bFirstRun lets FillInSumRow tell a freshly inserted total row from a reused one.
				bFirstRun = true;
				nRow = 1;
			}
			((Excel.Range) ( Sheet4.Cells[RowB,5]) ).Value2 = tGrp.sRootID1 + " Total";
			// The sums refer to the group key, not to this row's own key.
			FillInSumRow(Sheet4, RowB, sRowTotGrp, bFirstRun, 3, false);
			RowB += nRow;
			return insertGroupRowTotal;
		}

		/// <summary>
		/// On a repeat call for the same subgroup, nothing is written, RowB stays put and
		/// bIsRowHidden keeps the caller's value. The key is still returned.
		/// </summary>
		string InsertSubGroupRow(ADORecordSetHelper rsPivot, ref ReportSubGrp tGrp, Excel.Worksheet Sheet4, ref int RowB, int nUnderline, ref bool bIsRowHidden)
		{
			bool bAddedRow = false;
			string sRowUID = "SG_" + tGrp.sUID;
			// rowAdded blocks a second fill of the same subgroup within one run, and the row
			// already placed is not looked up and moved again.
			if (!rowAdded.Contains(sRowUID))
			{
				int nRow = InsertOldRow(Sheet4, ref RowB, sRowUID);
                if (!(nRow > 0))
                {
                    ((Excel.Range)(Sheet4.Rows[RowB])).Insert();
                    ((Excel.Range)(Sheet4.Rows[RowB])).ClearFormats();
                    Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(((Excel.Range)(Sheet4.Rows[RowB])).Font, false);
                    ((Excel.Range)(Sheet4.Cells[RowB, 1])).Value2 = sRowUID;
                    // Level-1 subgroups get code "G5" and the label "Subgroup: None". Deeper
                    // levels get "G2" plus their root ID and name.
                    if (tGrp.iGrpLevel == 1)
                    {
                        ((Excel.Range)(Sheet4.Cells[RowB, 3])).Value2 = "G5";
                    }
                    else
                    {
                        ((Excel.Range)(Sheet4.Cells[RowB, 3])).Value2 = "G2";
                    }
                    ((Excel.Range)(Sheet4.Cells[RowB, 5])).HorizontalAlignment = Constants.xlLeft;
                    ((Excel.Range)(Sheet4.Cells[RowB, 6])).HorizontalAlignment = Constants.xlLeft;
                    bAddedRow = true;
                    nRow = 1;
                }
                if (tGrp.iGrpLevel == 1)
                {
                    ((Excel.Range)(Sheet4.Cells[RowB, 5])).Value2 = "Subgroup: None";
                }
                else
                {
                    ((Excel.Range)(Sheet4.Cells[RowB, 5])).Value2 = tGrp.sRootID2;
                    ((Excel.Range)(Sheet4.Cells[RowB, 6])).Value2 = tGrp.sSGrpName;
                }
                FillInSubGroupRow(rsPivot, RowB, Sheet4, bAddedRow, nUnderline, tGrp);
                // The hide check runs before the cursor advances, and it takes RowB by ref, so it
                // may move the cursor too.
                bIsRowHidden = HideSubGroupRowIfNeeded(ref tGrp, Sheet4, ref RowB);
                RowB += nRow;
                // The Contains check above keeps this Add from ever seeing a key that is already
                // present.
                rowAdded.Add(sRowUID, true);
			}
			return sRowUID;
		}

		string InsertSubGroupRow(ADORecordSetHelper rsPivot, ref LegacyClassifiedSubgroupReport.ReportSubGrp tGrp, Excel.Worksheet Sheet4, ref int RowB, int nUnderline)
		{
			// This overload discards the hidden-row result.
			bool IGNORESleep = false;
			string ret = InsertSubGroupRow(rsPivot, ref tGrp, Sheet4, ref RowB, nUnderline, ref IGNORESleep);
			return ret;
		}

		string InsertSubGroupRow(ADORecordSetHelper rsPivot, ref LegacyClassifiedSubgroupReport.ReportSubGrp tGrp, Excel.Worksheet Sheet4, ref int RowB)
		{
			// This overload also uses no underline (0) and discards the hidden-row result.
			bool IGNORESleep = false;
			string ret = InsertSubGroupRow(rsPivot, ref tGrp, Sheet4, ref RowB, 0, ref IGNORESleep);
			return ret;
		}
	}
}
