/*
 * Hides spacer rows and empty account rows in the Excel report and draws total-row borders. All of
 * it works on the shared Excel application's active sheet. A subgroup scan walks down from the
 * first account row until it meets a G2 or G5 row type. It hides G3 account rows whose value cells
 * are all zero, blank or errors and counts the rest. Column types come from a dictionary cache or
 * a database search, and they decide how each cell of a total row gets its border.
 */
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
		private static void HidePrecedingSpacerRow(int startRowOfCurrentSubgroup)
		{
			// Only the row directly above the subgroup is checked, and it is hidden only when its
			// row type is null or empty.
			object rowType = LegacyReport.GetRowType(startRowOfCurrentSubgroup - 1);
			if (rowType == null || Operators.CompareString(Conversions.ToString(rowType), "", false) == 0)
			{
				LegacyReport.HideRow(startRowOfCurrentSubgroup - 1);
			}
		}

		/// <summary>
		/// Returns the index of the G2 or G5 row that ends the subgroup. visibleAccounts counts the
		/// G3 rows left visible, and rows of any other type are skipped untouched.
		/// </summary>
		private int PerformHideAccountsForOneSubgroup(int iRowFirstAccount, bool bHideEmptyAccounts, out int visibleAccounts)
		{
			int row = iRowFirstAccount;
			visibleAccounts = 0;
			object rowType = LegacyReport.GetRowType(row);
			while (Operators.CompareString(Conversions.ToString(rowType), "G2", false) != 0 && Operators.CompareString(Conversions.ToString(rowType), "G5", false) != 0)
			{
				if (Operators.CompareString(Conversions.ToString(rowType), "G3", false) == 0)
				{
					if (bHideEmptyAccounts && ShouldAccountBeHidden(row, _sheet1Right))
					{
						LegacyReport.HideRow(row);
					}
					else
					{
						visibleAccounts++;
					}
				}
				row++;
				rowType = LegacyReport.GetRowType(row);
			}

			return row;
		}

		private bool ShouldAccountBeHidden(int iRow, int sheet1Right)
		{
			bool hide = false;
			Worksheet worksheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet;
			Range firstCell = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 7];
			Range valueRange = worksheet.Range[firstCell, (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, sheet1Right]];
			// The value cells span column 7 through sheet1Right.
			int zeroCount = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(valueRange, 0));
			int divZeroCount = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(valueRange, "#DIV/0!"));
			int blankCount = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountBlank(valueRange));
			int nameErrorCount = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.WorksheetFunction.CountIf(valueRange, "#Name?"));
			// sheet1Right - 6 is the number of cells in that span. For example, sheet1Right 12
			// gives 6 cells, so the row qualifies only when the four counts add up to 6.
			if (zeroCount + blankCount + divZeroCount + nameErrorCount == sheet1Right - 6)
			{
				Range rowRange = (Range)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow];
				// Outline summary rows stay visible even when all their values are empty.
				if (!Convert.ToBoolean(rowRange.Summary))
				{
					hide = true;
				}
			}

			return hide;
		}

		/// <summary>
		/// Returns the type from the cache when the key exists, otherwise from a search of the
		/// Columns table by primary key. Returns -1 when neither finds it.
		/// </summary>
		private int LookupColumnType(ref string sColID)
		{
			int result = -1;
			object key = sColID;
			if (g_oDicColumnType != null && g_oDicColumnType.Exists(ref key))
			{
				key = sColID;
				result = Convert.ToInt32(g_oDicColumnType.get_Item(ref key));
			}
			else
			{
				string tableName = "Columns";
				TBSearchResult tBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, tableName, "PrimaryKey", GaldalinConvert.ToInt32(sColID), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				if (tBSearchResult != null)
				{
					result = tBSearchResult.Type;
					tBSearchResult = null;
				}
			}

			return result;
		}

		/// <summary>
		/// Always returns null; its work is the formatting side effects.
		/// </summary>
		private object ProcessTotalRowBoarder(int iLevel, int iRow, bool bShowLine, string sGroup = "")
		{
			Range totalRange = null;
			string columnId = string.Empty;
			string columnHeader = string.Empty;
			int column = 5;
			while (true)
			{
				// Row 10 holds the column IDs and row 9 the headers. The loop only stops at a
				// column whose ID is "-1".
				columnId = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, column]).get_Value(Type.Missing));
				columnHeader = Convert.ToString(((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[9, column]).get_Value(Type.Missing));
				if (Operators.CompareString(columnId, "-1", false) == 0)
				{
					if (totalRange != null)
					{
						// One total line is applied to the union of every collected cell, once the
						// sentinel column is reached.
						LegacyReportsStaticFunctions.SetTotalLine(iLevel, totalRange);
					}
					break;
				}

				double value = 0.0;
				if (double.TryParse(columnId, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out value) && bShowLine && iLevel < 3)
				{
					int columnType = LookupColumnType(ref columnId);
					if (columnType != -1)
					{
						// Type 4 columns at level 1 or 2 get a per-cell variance line instead of
						// joining the union. Type 5 columns get no line at all.
						if (columnType == 4 && (iLevel == 2 || iLevel == 5 || iLevel == 1))
						{
							LegacyReportsStaticFunctions.SetTotalLineForVarianceDetailLS((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]);
						}
						else if (columnType != 5)
						{
							if (totalRange == null)
							{
								totalRange = (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column];
							}
							else
							{
								totalRange = LegacyReportsGlobalVariables.oxlAPP.Union(totalRange, (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]);
							}
						}
					}
				}

				column++;
			}

			return null;
		}
	}
}
