using System;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using System.Windows.Forms;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;


namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
		/// <summary>
		/// Always returns null; the result is written straight into the sheet.
		/// </summary>
		private object SumTotal(int iTHSheet)
		{
			string strFormula = string.Empty;
			string strColumn = string.Empty;
			string strColumnOutput = string.Empty;
			// The totals row is _sheet1Bottom + 2. When the detail area ends at or above row 11,
			// the bottom is raised to 12 first, so the whole totals row goes on row 14 and sums row
			// 13 only.
			if ((_sheet1Bottom + 2) <= 13)
			{
				_sheet1Bottom = 12;
			}
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, 1]).Value2 = "-4";
			// The totals row stays hidden while it is written and is unhidden at the end.
			LegacyReport.HideRow((_sheet1Bottom + 2));
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, 4]).Value2 = "9999";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, 5]).Value2 = "Total";
			// SET THE TOTAL FORMULA FOR EACH REPORT COLUMN
			for (int j = _sheet1Left + 2; j <= (_sheet1Left + _iNumberOfColumns - 1); j++)
			{
				// Row 10 holds each report column's primary key. Cells that do not parse as a
				// number are skipped and get no total.
				strColumnOutput = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, j]).Value);
				double dPK = 0;
				if (double.TryParse(strColumnOutput, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dPK))
				{
					string strTblName = "Columns";
					// A key with no matching entry in the Columns table leaves that cell
					// untouched.
					var vRow = g_GlobalTBSearch.Search(ref g_oColumnsRS, strTblName, "PrimaryKey", Galdalin.CommonLibrary.GaldalinConvert.ToInt32(strColumnOutput), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
					if (System.Object.ReferenceEquals(vRow, null) == false)
					{
						// Column types 4 and 5 are cleared instead of summed.
						if (vRow.Type == 4 || vRow.Type == 5)
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, j]).Value2 = string.Empty;
						}
						else if (vRow.Type != 5)
						{
							//IF THE CELL FORMULA DOES NOT CONTAIN "DIF" THEN COLUMN IS VALID
							if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[_sheet1Bottom + 2, j]).Formula).IndexOf("DIF") + 1 == 0)
							{
								// THIS VARIABLE HOLDS THE LETTER OF THE CURRENT COLUMN
								strColumn = LegacyReportsStaticFunctions.NumToXlLetter(j);
								// IF THE BOTTOM ROW IS ABOVE ROW 13 THERE ARE NO DETAIL ROWS, SO SUM ROW 13 ONLY
								if (_sheet1Bottom < 13)
								{
									//SUM THE COLUMNS
									strFormula = "=SUM(" + strColumn + Conversion.Str(13).Trim() + ":" + strColumn + Conversion.Str(13).Trim() + ")";
								}
								else
								{
									//IF NOT, THEN SUM THE COLUMNS IN THE BOTTOM OF THE SHEET
									strFormula = "=SUM(" + strColumn + Conversion.Str(13).Trim() + ":" + strColumn + Conversion.Str(_sheet1Bottom + 1).Trim() + ")";
								}
								// Only type 3 columns get the accounting format, with negatives
								// shown red in parentheses.
								if (vRow.Type == 3)
								{
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, j]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
								}
								((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, j]).Formula = strFormula;
							}
						}
					}
				}
			}
			// i is the last report column, so the colouring spans column 1 through the final
			// report column.
			int i = _sheet1Left + _iNumberOfColumns - 1;
			// THIS CODE STATEMENT INVOLVES SETTING THE COLORS FOR THESE CELLS
			Range lOutputRange = null;
			lOutputRange = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, 1], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom + 2, i]];
			lOutputRange.Interior.SetColorIndexSafely(11);
			// DARK BLUE
			lOutputRange.Font.SetColorIndexSafely(2);
			// WHITE
			lOutputRange.Font.SetBoldSafely(true);
			// ACTIVATE BOLD FONT
			LegacyReport.UnhideRow((_sheet1Bottom + 2));
			return null;
		}
	}
}
