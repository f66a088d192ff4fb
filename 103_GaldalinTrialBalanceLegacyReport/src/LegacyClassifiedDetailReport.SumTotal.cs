/*
 * Builds the totals row of an Excel report sheet through the shared application object. SumTotal
 * writes marker values into the row two below Sheet1Bottom. For each report column whose row-10
 * value parses as a number, it looks up that column's record and may write a SUM formula over rows
 * 13 to Sheet1Bottom+1. It then styles and unhides the row. SetFilter selects the block from row
 * 12 to the row under the data and formats column B as text. Both methods trace exceptions instead
 * of throwing, so a failed step leaves the sheet partly done.
 */
using System;

using Galdalin.TrialBalance.DAL;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{

		private void SetFilter()
		{
			try
			{
				// The inner try lets a failed selection be traced while the column B format is
				// still applied.
				try
				{
					LegacyReportsGlobalVariables.oxlAPP.Range[((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, 1]), ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, 5])].Select();
				}
				catch (System.Exception exc)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
				}

				// The "@" format makes Excel keep column B entries as text.
				LegacyReportsGlobalVariables.oxlAPP.Columns["B"].NumberFormat = "@";
			}

			catch (System.Exception exc)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
			}
			return;
		}

		private void SumTotal(int iTHSheet)
		{
			try
			{
				// When Sheet1Bottom is 11 or less it is reset to 12 first, so the marker cells, the
				// formulas and styling below all go to row 14.
				if (!(Sheet1Bottom + 2 > 13))
				{
					Sheet1Bottom = 12;
				}

				// The row is hidden while its cells are written and shown again at the end; if a
				// step throws first, it stays hidden.
				LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1].Value2 = "-4";
				LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2].Hidden = true;
				LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 4].Value2 = "9999";
				LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 5].Value2 = "Total";

				// Columns run from two right of Sheet1Left to the last report column; Sheet1Left 1
				// and iNumberOfColumns 6 give columns 3 to 6.
				for (int x = Sheet1Left + 2; x <= Sheet1Left + iNumberOfColumns - 1; x++)
				{
					string tempValue =
						Convert.ToString(
							((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, x]).get_Value(Type.Missing));
					double i = 0;
					if (double.TryParse(tempValue, System.Globalization.NumberStyles.Any,
							System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out i))
					{
						// Row 10 holds the numeric key for the column's record; a column with no
						// record gets no total.
						TBSearchResult tbsr = g_GlobalTBSearch.Search(ref g_oColumnsRS, "Columns", "PrimaryKey",
							Galdalin.CommonLibrary.GaldalinConvert.ToInt32(tempValue), LegacyReportsGlobalVariables.gTrialBalanceIntID2,
							LegacyReportsGlobalVariables.gConnectionObject2);

						if (tbsr != null)
						{
							// Type 4 and type 5 columns get an empty total cell.
							if (tbsr.Type == 4 || tbsr.Type == 5)
							{
								LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, x].Value2 = string.Empty;
							}
							else
							{
								if (tbsr.Type != 5)
								{
									// A cell on sheet iTHSheet+1 whose formula already contains
									// DIF is left as is; IndexOf gives -1 when absent, so +1 gives
									// 0.
									if (Convert.ToString(
													((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1]).Cells[Sheet1Bottom + 2, x].Formula)
											.IndexOf("DIF") + 1 == 0)
									{
										string xlsColumnID = LegacyReportsStaticFunctions.NumToXlLetter(x);
										string xlsCellValue;

										if (Sheet1Bottom < 13)
										{
											xlsCellValue = "=SUM(" + xlsColumnID + Microsoft.VisualBasic.Conversion.Str(13).Trim() + ":" + xlsColumnID + Microsoft.VisualBasic.Conversion.Str(13).Trim() + ")";
										}
										else
										{
											// Str pads positive numbers with a leading space,
											// hence Trim; Sheet1Bottom 40 in column D gives
											// =SUM(D13:D41).
											xlsCellValue = "=SUM(" + xlsColumnID + Microsoft.VisualBasic.Conversion.Str(13).Trim() + ":" + xlsColumnID + Microsoft.VisualBasic.Conversion.Str((Sheet1Bottom + 1)).Trim() + ")";
										}

										if (tbsr.Type == 3)
										{
											// Two decimals, with negatives shown red in
											// parentheses.
											LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, x].NumberFormat = "#,##0.00_);[Red](#,##0.00)";
										}

										LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, x].Formula = xlsCellValue;
									}
								}
							}
						}
					}
				}

				int i4 = Sheet1Left + iNumberOfColumns - 1;
				Microsoft.Office.Interop.Excel.Range totalRow = LegacyReportsGlobalVariables.oxlAPP.Range[
					((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1]),
					((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, i4])];
				// Styles the row from column 1 to the last report column: fill, font colour and
				// bold.
				Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelInterior.SetColorIndexSafely(totalRow.Interior, 11);
				Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetColorIndexSafely(totalRow.Font, 2);
				Galdalin.CommonLibrary.Office.ExtensionFunctions_ExcelFont.SetBoldSafely(totalRow.Font, true);
				LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2].Hidden = false;
			}
			catch (System.Exception exc)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
			}

			return;
		}

	}
}
