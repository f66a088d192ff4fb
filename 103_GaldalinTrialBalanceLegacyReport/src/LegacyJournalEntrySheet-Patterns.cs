/*
 * Clears one journal-entry block from the active Excel sheet. It walks column 1 from a given row,
 * deleting rows upward until it reaches a JE_ROW marker, a null cell or a "-4" value, then deletes
 * the row at the block's head. The caller's row index is passed by reference and ends one row
 * above where the walk stopped.
 */
using System;
using System.Data;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using System.Runtime.CompilerServices;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyJournalEntrySheet : ILegacyJournalEntrySheet
    {
		private static bool DeleteJeid(ref int myRow)
		{
			int deleted = 0;
			// Deleting shifts the rows below up, so after a delete the loop checks the same index
			// again; only cells with empty text move myRow forward.
			while (((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value != null && ((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value.ToString() != JE_ROW)
			{
				if (Convert.ToString(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value) == "-4")
				{
					break;
				}
				if (((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value.ToString() == SUBTOTAL_ROW)
				{
					LegacyReportsGlobalVariables.oxlAPP.Rows[myRow].Select();
					LegacyReportsGlobalVariables.oxlAPP.Selection.Delete((Microsoft.Office.Interop.Excel.XlDirection) Microsoft.Office.Interop.Excel.XlDirection.xlUp);
					deleted++;
				}
				else if (((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value == null || Strings.Len(((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value.ToString()) == 0)
				{
					myRow = myRow + 1;
				}
				else
				{
					LegacyReportsGlobalVariables.oxlAPP.Rows[myRow].Select();
					LegacyReportsGlobalVariables.oxlAPP.Selection.Delete((Microsoft.Office.Interop.Excel.XlDirection) Microsoft.Office.Interop.Excel.XlDirection.xlUp);
					deleted++;
				}
				// Once either counter reaches MaxRows it returns false without deleting the head
				// row, so the block may be only partly cleared.
				if (deleted >= MaxRows || myRow >= MaxRows)
				{
					return false;
				}
			}
			LegacyReportsGlobalVariables.oxlAPP.Rows[_jeRow.Head].Select();
			LegacyReportsGlobalVariables.oxlAPP.Selection.Delete((Microsoft.Office.Interop.Excel.XlDirection) Microsoft.Office.Interop.Excel.XlDirection.xlUp);
			myRow = myRow - 1;
			// If the cell above the stop point is null, that blank row is deleted too.
			if (((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[myRow, 1]).Value == null)
			{
				LegacyReportsGlobalVariables.oxlAPP.Rows[myRow].Select();
				LegacyReportsGlobalVariables.oxlAPP.Selection.Delete((Microsoft.Office.Interop.Excel.XlDirection) Microsoft.Office.Interop.Excel.XlDirection.xlUp);
			}

			return true;
		}
    }
}
