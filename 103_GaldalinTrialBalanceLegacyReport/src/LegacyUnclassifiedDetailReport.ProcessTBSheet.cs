/*
 * Builds one trial-balance worksheet in the shared Excel application. It activates and optionally
 * clears the target sheet, sets columns and headers, and copies sheet 1 into it. It then fills and
 * formats the sheet according to which sheet index is being processed. Sheet index 4 takes its own
 * path with document properties and LS processing, while the others get detail rows and a sum
 * total. SetFilter runs near the end to select the data range and make column B text.
 */
using System;

using Galdalin.CommonLibrary.Office;
using Galdalin.Common.UpgradeHelpers.VB6;

using Microsoft.Office.Interop.Excel;
using GaldalinTrace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport: LegacyReport
	{
		object ProcessTBSheet(int iTHSheet, int iType, bool bLSProperty)
		{
			// For types 1 to 4 the target sheet is the one after iTHSheet; otherwise it is
			// iTHSheet itself. The same offset is repeated in the copy step below.
			if(iType >= 1 && iType <= 4)
				LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1].Activate();
			else
				LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet].Activate();

			// Types below 5 unprotect both sheet iTHSheet and the active sheet and clear all
			// cells; type 5 and above keep the existing content.
			if(iType < 5)
			{
				((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet]).Unprotect("NoSystem");
				((Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Unprotect("NoSystem");

				LegacyReportsGlobalVariables.oxlAPP.Cells.Clear();
			}

			LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;

			SetColumn(iType, false, false);

			SetZeroToColumns(iType);

			SetHeaderCollectionFromSheet(LegacyReportsGlobalVariables.oxlAPP);

			LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Activate();

			// Column B of sheet 4 is set to text before the copy, so IDs such as 001 keep their
			// leading zeros.
			if(iTHSheet == 4)
				LegacyReportsGlobalVariables.oxlAPP.Sheets[4].Columns[2].NumberFormat = "@";

			if(iType >= 1 && iType <= 4)
			{
				CopySheet1ToSheetN(iType, iTHSheet + 1);
				LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1].Activate();
			}
			else
			{
				CopySheet1ToSheetN(iType, iTHSheet);
				LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet].Activate();
				LegacyReportsStaticFunctions.DisplayWorkpaperInfo(5);
			}

			LegacyReportsGlobalVariables.oxlAPP.Cells[4, 1].Select();

			// Sheet 4 skips detail population here and the sum total further down.
			if(iTHSheet != 4)
				PopulateDetails(iTHSheet);

			if(iTHSheet == 1)
			{
				ProcessColumnFormula(iTHSheet);
				ProcessWPRefInColumn(iTHSheet);
				ProcessJEinTB(false);
				ProcessWUinTB();

				FormatColumn(_sheet1Left, _sheet1Left + _iNumberOfColumns + 1, iType);
				HideTBColumns(iType, iColumnViewID);
			}
			else if(iTHSheet == 4)
			{
				// Each boolean flag is passed as -1 for true and 0 for false.
				LegacyReportsStaticFunctions.Add_LSDocProperties("DAOLS", bIncludeAll, (bHideEmptyGroup ? -1 : 0), (bZeroAccounts ? -1 : 0), (bPrintBlackWhite ? -1 : 0), (bShowWPRef ? -1 : 0), "", 0, 0);

				ProcessLSinTB(iType, bLSProperty, 2);
				FormatColumn(_sheet1Left, _sheet1Left + _iNumberOfColumns + 1, iType);
				HideTBColumnsLS(HeaderCollection);
			}
			else
			{
				ProcessColumnFormula(iTHSheet);
				FormatColumn(_sheet1Left, _sheet1Left + _iNumberOfColumns + 1, iType);
				HideTBColumns(iType, iColumnViewID);
			}

			LegacyReportsStaticFunctions.HideSheets(iType);

			SetFilter();

			if(iTHSheet != 4) SumTotal(iTHSheet);

			LegacyReportsGlobalVariables.oxlAPP.Worksheets[1].Activate();

			// Always returns null.
			return null;
		}

		private object SetFilter()
		{
			try
			{
				// Selects rows 12 through one past _sheet1Bottom in columns A to E; a failure is
				// logged and the method continues.
				LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[12, 1], LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 1, 5]].Select();
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

			try
			{
				// Format column B as a text format because ID 001 should be 001.
				LegacyReportsGlobalVariables.oxlAPP.Columns["B"].NumberFormat = "@";
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}

			return null;
		}
	}
}
