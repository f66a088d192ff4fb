/*
 * Builds the grand-total row of the unclassified summary sheet and provides two helpers for
 * placing data beyond it. SumTotal writes a marker row two rows below Sheet1Bottom. It looks up
 * each data column by the numeric key in header row 10 and writes a SUM over the account rows
 * where the column's type calls for a total. TotalCol computes a column position past the report
 * and journal-entry columns, and WPRefColumnToExcel copies work-paper reference notes from the
 * database into a sheet column. All three read shared report state such as Sheet1Left,
 * Sheet1Bottom and iNumberOfColumns, so that state must be set before they are called.
 */
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Globalization;
using Microsoft.VisualBasic.CompilerServices;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{

		/// <summary>
		/// Returns null in every path because its work is done on the Excel cells. The totals row
		/// stays hidden while it is filled and is shown again at the end.
		/// </summary>
		private object SumTotal(int iTHSheet)
		{
			string sumFormula;
			string columnLetter;
			string columnKey;
			TBSearchResult column;
			int lastColumn;
			Range totalRange;
			int col;
			double parsedValue;
			string tableName;
			sumFormula = string.Empty;
			columnLetter = string.Empty;
			columnKey = string.Empty;
			column = null;
			// Row 13 is the first account row; with no account rows, Sheet1Bottom is set to 12 first
			// so the whole totals row becomes row 14 and no formula refers back above row 13.
			if (Sheet1Bottom + 2 <= 13)
			{
				Sheet1Bottom = 12;
			}
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1]).Value2 = "-4";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2, Type.Missing]).Hidden = true;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 4]).Value2 = "9999";
			((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 5]).Value2 = "Total";
			// Skips the first two columns from Sheet1Left and stops at the last report column,
			// Sheet1Left + iNumberOfColumns - 1.
			for (col = Sheet1Left + 2; col <= Sheet1Left + iNumberOfColumns - 1; col++)
			{
				columnKey = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, col]).Value);
				parsedValue = default(double);
				// Header cells that do not parse as numbers, such as text labels or blanks, are
				// skipped, and their total cell is left untouched.
				if (double.TryParse(columnKey, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out parsedValue))
				{
					tableName = "Columns";
					column = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", columnKey, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
					if (column != null)
					{
						// Column types 4 and 5 get an empty total. Any other type found gets a SUM
						// unless its cell formula, read on worksheet iTHSheet + 1, already
						// contains "DIF".
						if ((int)column.Type == 4 || (int)column.Type == 5)
						{
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, col]).Value2 = string.Empty;
						}
						else if ((int)column.Type != 5)
						{
							if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[Sheet1Bottom + 2, col]).Formula).IndexOf("DIF") + 1 == 0)
							{
								columnLetter = LegacyReportsStaticFunctions.NumToXlLetter(col);
								// With Sheet1Bottom = 20 the formula spans rows 13 to 21. With
								// Sheet1Bottom at 12 it covers row 13 only.
								if (Sheet1Bottom < 13)
								{
									sumFormula = "=SUM(" + columnLetter + Conversions.ToString(13).Trim() + ":" + columnLetter + Conversions.ToString(13).Trim() + ")";
								}
								else
								{
									sumFormula = "=SUM(" + columnLetter + Conversions.ToString(13).Trim() + ":" + columnLetter + Conversions.ToString(Sheet1Bottom + 1).Trim() + ")";
								}
								// Type 3 columns also get an accounting-style number format with
								// red negatives, chosen by the French-Canada locale flag.
								if ((int)column.Type == 3)
								{
									if (Localizer.IsFrenchCanada)
									{
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, col]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
									}
									else
									{
										((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, col]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
									}
								}
								((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, col]).Formula = sumFormula;
							}
						}
					}
				}
			}
			lastColumn = Sheet1Left + iNumberOfColumns - 1;
			totalRange = null;
			// Colours and bolds the whole totals row from column 1 to the last report column,
			// including the label cells.
			totalRange = LegacyReportsGlobalVariables.oxlAPP.Range[(Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1], (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, lastColumn]];
			ExtensionFunctions_ExcelInterior.SetColorIndexSafely(totalRange.Interior, 11);
			ExtensionFunctions_ExcelFont.SetColorIndexSafely(totalRange.Font, 2);
			ExtensionFunctions_ExcelFont.SetBoldSafely(totalRange.Font, true);
			column = null;
			((Range)LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2, Type.Missing]).Hidden = false;
			return null;
		}

		private int TotalCol()
		{
			int totalColumn;
			int result;
			// Reserves two columns per journal-entry collection item. For example, Sheet1Left 3,
			// iNumberOfColumns 5 and Count 2 give 3 + 5 + 4 + 1 = 13.
			totalColumn = Sheet1Left + iNumberOfColumns + JeColumnCollection.Count * 2 + 1;
			result = totalColumn;
			return result;
		}

		private object WPRefColumnToExcel(int idColumn, int atX, int atY)
		{
			ADORecordSetHelper recordSet;
			string sql;
			recordSet = new ADORecordSetHelper(string.Empty);
			// Notes come back ordered by account number, using gTrialBalanceIntID and
			// gConnectionObject rather than the "2" globals that SumTotal uses.
			sql = "SELECT   W.Note FROM   Account AS A LEFT JOIN WorkPaperReferenceText AS W ON   (W.TrialBalanceIntID = A.TrialBalanceIntID  AND   W.AccountIntID = A.AccountIntID) WHERE   W.BalanceTypePeriodMappingIntID = " + Conversions.ToString(idColumn) + " AND   A.TrialBalanceIntID = " + Conversions.ToString(LegacyReportsGlobalVariables.gTrialBalanceIntID) + " ORDER BY A.AccountCharNo ";
			recordSet = LegacyReportsGlobalVariables.gConnectionObject.GetConnDataSetCI(sql);
			// Writes one note per row down column atX, starting at row atY, and an empty result
			// writes nothing.
			while (!((RecordSetHelper)recordSet).EOF)
			{
				((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[atY, atX]).Value2 = ((RecordSetHelper)recordSet)["Note"];
				atY++;
				((RecordSetHelper)recordSet).MoveNext();
			}
			return null;
		}
	}
}
