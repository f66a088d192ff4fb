/*
 * Records the worksheet area the report occupies, using fixed left and top offsets plus the
 * pivot's width and height, and counts the columns in the selected column view. A helper scans
 * down column 3 of a worksheet past blank or "G6" cells.
 */
extern alias PIA131;

using PIA131::Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Windows.Forms;
using UpgradeHelpers.VB6.DB.ADO;


namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		private void StoreSheetDimension()
		{
			try
			{
				Sheet1Left = 5;
				Sheet1Top = 12;
				Sheet1Right = g_lPivotWidth + 4;
				Sheet1Bottom = GetSheet1Bottom();
				ADORecordSetHelper tmpADORcdSetHlpr = LegacyReportsGlobalVariables.gConnectionObject.GetViewColumnByViewID(LegacyReportsGlobalVariables.gTrialBalanceIntID, iColumnViewID);
				// The column count is the number of rows returned for the column view.
				iNumberOfColumns = tmpADORcdSetHlpr.RecordCount;

				return;
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
		}

		private int GetSheet1Bottom()
		{
			int functionReturnValue;
			int lRow = g_lPivotHeight;

			if (lRow > 1)
			{
				// With a pivot height of 5, the bottom is 5 - 1 + 12 = 16, so the rows run from 12
				// to 16.
				functionReturnValue = lRow - 1 + 12;
			}
			else
			{
				functionReturnValue = 12;
			}

			return functionReturnValue;
		}

		private int PerformHideLSSkipBlank(PIA131.Microsoft.Office.Interop.Excel.Worksheet oSheet, int iRow)
		{
			string aCell = ((PIA131.Microsoft.Office.Interop.Excel.Range)oSheet.Cells[iRow + 1, 3]).Text.ToString();

			// Each pass checks the row below the current one. The method returns the last row
			// before the first cell that is neither blank nor "G6".
			while (aCell == "G6" || aCell == string.Empty)
			{
				iRow++;
				aCell = ((PIA131.Microsoft.Office.Interop.Excel.Range)oSheet.Cells[iRow + 1, 3]).Text.ToString();
			}

			return iRow;
		}
	}
}
