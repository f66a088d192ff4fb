/*
 * Hides marker parts of the active Excel sheet through the shared application object: column 1,
 * whatever HideRow6To10 hides, then the first column showing -1 just above the base row.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using System.Data;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
	{
		internal static void HideMinus1()
		{
			int Column = 1;
			// Scans left to right on displayed text and gives up at con_MAX_XL_Cols.
			while (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, Column].Text.ToString() != "-1")
			{			
				if (Column == con_MAX_XL_Cols)
				{
					break;
				}
				else
					Column++;
			}
			// Checked again because the scan also ends at the last column without a match, and
			// then nothing is hidden.
			if (LegacyReportsGlobalVariables.oxlAPP.Cells[_baseRow - 1, Column].Text.ToString() == "-1")
			{
				LegacyReportsGlobalVariables.oxlAPP.Columns[Column].Select();
				LegacyReportsGlobalVariables.oxlAPP.Columns[Column].Hidden = true;
			}
		}

		public static void HideSheet()
		{
			LegacyReportsGlobalVariables.oxlAPP.Columns[1].Select();
			LegacyReportsGlobalVariables.oxlAPP.Selection.EntireColumn.Hidden = true;
			HideRow6To10();
			HideMinus1();
		}
	}
}
