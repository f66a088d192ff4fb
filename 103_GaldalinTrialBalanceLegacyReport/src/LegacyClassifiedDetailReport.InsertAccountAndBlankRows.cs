/*
 * Writes either one account row or one blank separator row at the worksheet cursor RowB, then
 * moves RowB past it. Each method builds a row code and stops early when ProcessWriteToIndex
 * returns true. Otherwise it reuses the rows reported by InsertOldRow, or inserts one new row
 * marked with that code.
 */
using System;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using UpgradeHelpers.VB6.DB.ADO;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport
	{
		private void InsertAccountRow(ADORecordSetHelper rsPivot, ReportInfo tGrp, Worksheet Sheet4, ref int RowB, int nUnderline = 0)
		{
			bool bUseNegFormat = false;
			// An account of 4000 gives the row code AD_4000.
			string sRowCode = "AD_" + tGrp.sAccount;
			if (ProcessWriteToIndex(sRowCode))
			{
				return;
			}
			int nNumRows = InsertOldRow(Sheet4, ref RowB, sRowCode);
			if (nNumRows <= 0)
			{
				Sheet4.Rows[RowB].Insert();
				//make default row font not bold
				((Range)Sheet4.Rows[RowB]).Font.SetBoldSafely(false);
				Sheet4.Cells[RowB, 1].Value2 = sRowCode;
				Sheet4.Cells[RowB, 3].Value2 = "G3";
				// Only a newly inserted row asks FillInAccountRow for the negative format.
				bUseNegFormat = true;
				nNumRows = 1;
				Range tempWith = Sheet4.Range[(Range)Sheet4.Cells[RowB, 5], (Range)Sheet4.Cells[RowB, 6]];
				tempWith.ClearFormats();
				tempWith.HorizontalAlignment = Constants.xlLeft;
				tempWith.NumberFormat = "@";
			}
			// A cell is rewritten only when its displayed text differs, so matching reused cells
			// stay untouched.
			if (string.Compare(((Range)Sheet4.Cells[RowB, 5]).Text.ToString(), tGrp.sAccount) != 0)
			{
				Sheet4.Cells[RowB, 5].Value2 = tGrp.sAccount;
			}
			if (string.Compare(((Range)Sheet4.Cells[RowB, 6]).Text.ToString(), tGrp.sAccountDesc) != 0)
			{
				Sheet4.Cells[RowB, 6].Value2 = tGrp.sAccountDesc;
			}
			FillInAccountRow(rsPivot, RowB, Sheet4, bUseNegFormat, nUnderline);
			// Moves past as many rows as InsertOldRow reported, or one new row.
			RowB += nNumRows;
		}
		private void InsertBlankRow(string sRowCodePrefix, Worksheet Sheet4, ref int RowB, bool bAppendCode = true)
		{
			string sRowCode;
			// A prefix of X gives X_B, and passing false keeps X unchanged.
			if (bAppendCode)
			{
				sRowCode = sRowCodePrefix + "_B";
			}
			else
			{
				sRowCode = sRowCodePrefix;
			}
			if (ProcessWriteToIndex(sRowCode))
			{
				return;
			}
			int nNumRows = InsertOldRow(Sheet4, ref RowB, sRowCode);
			if (nNumRows <= 0)
			{
				Sheet4.Rows[RowB].Insert();
				Sheet4.Rows[RowB].ClearFormats();
				Sheet4.Cells[RowB, 1].Value2 = sRowCode;
				Sheet4.Cells[RowB, 3].Value2 = "G6";
				nNumRows = 1;
			}
			RowB += nNumRows;
		}
	}
}
