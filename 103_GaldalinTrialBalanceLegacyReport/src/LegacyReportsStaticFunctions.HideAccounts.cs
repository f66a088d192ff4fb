/*
 * Hides a row on the active sheet of the shared Excel application when every cell from column 7 to
 * lSheet1Right is zero, blank, #DIV/0! or #Name?. Rows whose column 2 text contains LEAD, and
 * outline summary rows, are left visible. It returns true only when it hid the row.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;

namespace Galdalin.TrialBalance.LegacyReports
{
	public static partial class LegacyReportsStaticFunctions
	{

		internal static bool HideAccounts(int my_row, int lSheet1Right)
		{
			bool result = false;
			Excel.Range cell = null;
			int countZero = 0;
			int countNull = 0;
			int countDiv = 0;
			int countNA = 0;
			bool BLDAdjust = false;
			//hide blank rows
			
			if (string.IsNullOrEmpty(Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 2]).Value)) || Convert.ToString(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 2]).Value).ToUpper().IndexOf("LEAD") + 1 == 0)
			{
				cell = ((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Range[(Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, 7], (Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[my_row, lSheet1Right]];
				countZero = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(cell, 0));
				countDiv = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(cell, "#DIV/0!"));
				countNull = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountBlank(cell));
				countNA = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(cell, "#Name?"));
				
				// The range runs from column 7 to lSheet1Right, so it holds lSheet1Right - 6
				// cells. For example, with lSheet1Right = 12, all six cells G to L must fall into
				// the counted kinds.
				BLDAdjust = countZero + countNull + countDiv + countNA == lSheet1Right - 6;
				// A row whose Summary property is true stays visible even when all of its values
				// are empty.
				if (BLDAdjust && !Convert.ToBoolean(((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row]).Summary))
				{
					((Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[my_row]).Hidden = true;
					result = true;
				}
			}
			
			return result;
		}

	}
}
