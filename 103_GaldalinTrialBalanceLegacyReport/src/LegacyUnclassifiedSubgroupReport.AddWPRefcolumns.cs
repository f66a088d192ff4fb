/*
 * Inserts working-paper reference columns into the active Excel sheet next to each numeric column
 * ID found in row 10, starting at column 5 and walking right until a "-1" cell ends the scan. For
 * each ID, the Wpref_Columns lookup is run twice, with "2" and then "1". A match adds a new column
 * whose row 10 holds the match's UID and whose row 11 holds its bold, centred abbreviation.
 * Columns whose UID already appears in row 10 are not inserted again.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using System;
using System.Collections.Specialized;
using System.Globalization;

namespace Galdalin.TrialBalance.LegacyReports;

public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
{
	/// <summary>
	/// Always returns null; the work is done on the sheet through the shared Excel application
	/// object.
	/// </summary>
	private OrderedDictionary AddWPRefcolumns()
	{
		string sTemp = string.Empty;
		TBSearchResult tBSearchResult = null;
		int iInserted = 0;
		// Column 5 is the first column checked in row 10; the walk has no other bound, so row 10
		// must contain a "-1" cell to its right.
		int nColumn = 5;
		while (true)
		{
			sTemp = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn]).get_Value(Type.Missing));
			((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn, Type.Missing]).Select();
			if (sTemp == "-1")
			{
				break;
			}
			// The two label headers and any cell that does not parse as a number are passed over
			// without a lookup.
			if (sTemp == "Account" || sTemp == "Description")
			{
				nColumn++;
				continue;
			}
			double result = 0.0;
			if (!double.TryParse(sTemp, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out result))
			{
				nColumn++;
				continue;
			}
			// Counts the columns inserted for this ID, so the cursor can step past them
			// afterwards.
			iInserted = 0;
			string textDMN1 = "Wpref_Columns";
			tBSearchResult = g_GlobalTBSearch.Search(ref g_oWPRefRS, textDMN1, "PrimaryKey", "2", sTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
			// A match is inserted only when its UID is not already found in row 10, so running
			// this again adds no duplicates.
			if (tBSearchResult != null && LegacyReportsStaticFunctions.FindColumnInRow10(tBSearchResult.UID.ToString()) <= 0)
			{
				((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn, Type.Missing]).Select();
				((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn + 1, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn + 1]).Value2 = tBSearchResult.UID;
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn + 1]).Value2 = "< " + tBSearchResult.Abbrev;
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn + 1]).HorizontalAlignment = Constants.xlCenter;
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn + 1]).Font.SetBoldSafely(true);
				((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn + 1, Type.Missing]).EntireColumn.AutoFit();
				iInserted++;
			}
			string textDMN2 = "Wpref_Columns";
			// A "1" match is labelled "Abbrev >" and placed before the ID column, while a "2"
			// match is labelled "< Abbrev" and placed after it.
			tBSearchResult = g_GlobalTBSearch.Search(ref g_oWPRefRS, textDMN2, "PrimaryKey", "1", sTemp, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
			if (tBSearchResult != null && LegacyReportsStaticFunctions.FindColumnInRow10(tBSearchResult.UID.ToString()) <= 0)
			{
				// When row 10 of the column just before holds a "UQ" marker, the new column goes
				// two columns back, ahead of that marker and the column before it.
				if (Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn - 1]).get_Value(Type.Missing)).IndexOf("UQ") >= 0)
				{
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn - 2, Type.Missing]).Select();
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn - 2, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn - 2]).Value2 = tBSearchResult.UID;
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn - 2]).Value2 = tBSearchResult.Abbrev + " >";
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn - 2]).HorizontalAlignment = Constants.xlCenter;
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn - 2]).Font.SetBoldSafely(true);
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn - 2, Type.Missing]).EntireColumn.AutoFit();
				}
				else
				{
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn, Type.Missing]).Select();
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn, Type.Missing]).Insert(XlInsertShiftDirection.xlShiftToRight, Type.Missing);
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, nColumn]).Value2 = tBSearchResult.UID;
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn]).Value2 = tBSearchResult.Abbrev + " >";
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn]).HorizontalAlignment = Constants.xlCenter;
					((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[11, nColumn]).Font.SetBoldSafely(true);
					((Range)LegacyReportsGlobalVariables.oxlAPP.Columns[nColumn, Type.Missing]).EntireColumn.AutoFit();
				}
				iInserted++;
			}
			// Skips the inserted columns and the ID column itself. For example, with the ID at
			// column 7 and both matches inserted, the ID moves to 8, its "2" column to 9, and the
			// scan resumes at 7 + 2 + 1 = 10.
			nColumn += iInserted;
			nColumn++;
		}
		tBSearchResult = null;
		return null;
	}
}
