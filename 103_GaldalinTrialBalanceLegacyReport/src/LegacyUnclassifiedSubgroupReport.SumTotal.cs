/*
 * Adds a totals row under the report data on the Excel sheet reached through the shared
 * LegacyReportsGlobalVariables.oxlAPP, and works out column positions for it. SumTotal writes the
 * totals row at Sheet1Bottom + 2. For each eligible column it puts in a SUM over rows 13 to
 * Sheet1Bottom + 1, depending on the type of the matching Columns record, and then styles the row.
 * SetFilter selects the data block and sets column B to text format, and TotalCol gives a column
 * index to the right of the report and JeColumnCollection columns. All three read the instance
 * fields Sheet1Bottom, Sheet1Left and iNumberOfColumns, so these must be set before any of them is
 * called.
 */
using Microsoft.CSharp;
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports;
using Microsoft.VisualBasic;
namespace Galdalin.TrialBalance.LegacyReports
{

	public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
	{
		#region  - shared functions 
		/// <summary>
		/// Selects rows 12 through Sheet1Bottom + 1 in columns A to E, then sets column B to text
		/// format; the result is always null.
		/// </summary>
		private dynamic SetFilter()

		{
			dynamic result = default;
			try
			{

				// If the selection fails, the error is traced and skipped, so the column B format
				// is still applied.
				try
				{
					LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[12, 1], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, 5]).Select();
				}
				catch (Exception exc)
				{
					
					GaldalinTrace.WriteException(exc);
				}

				LegacyReportsGlobalVariables.oxlAPP.get_Range("B:B").NumberFormat = "@";
				

			}
			catch (Exception exc)
			{
				
				GaldalinTrace.WriteException(exc);
			}
			result = null;

			return result;

		}

        private dynamic SumTotal(int iTHSheet)
        {
            string s1 = string.Empty, s2 = string.Empty;
            string @Index = string.Empty;
			TBSearchResult SearchResult = null;
			int iRightColumn;
			Microsoft.Office.Interop.Excel.Range xlRange;
			int CN;
			double CodeValidateOut;

			try
			{
				// With no data rows, Sheet1Bottom becomes 12 first, so the formulas below sum row
				// 13 only and the whole totals row lands on row 14.
				if (Sheet1Bottom + 2 > 13)
				{
				}
				else
				{
					Sheet1Bottom = 12;
				}

				// The totals row stays hidden while its cells are filled and is shown again at the
				// end; the marker values in columns A and D are written as text.
				LegacyReportsGlobalVariables.oxlAPP.get_Range("A" + (Sheet1Bottom + 2)).Value2 = "-4";
				LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2].Hidden = true;
				LegacyReportsGlobalVariables.oxlAPP.get_Range("D" + (Sheet1Bottom + 2)).Value2 = "9999";
				LegacyReportsGlobalVariables.oxlAPP.get_Range("E" + (Sheet1Bottom + 2)).Value2 = "Total";

				//Begin Formula

				for (CN = Sheet1Left + 2; CN <= Sheet1Left + iNumberOfColumns - 1; CN++)
				{
					// Row 10 holds each column's header, and only a column whose header parses as
					// a number is looked up and can receive a total.
					s2 = Convert.ToString(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[10, CN]).Value));
					CodeValidateOut = 0.0;
					if (double.TryParse(s2,NumberStyles.Any,CultureInfo.CurrentCulture.NumberFormat, out CodeValidateOut))
					{

						Index = "Columns";
						SearchResult = this.g_GlobalTBSearch.Search(ref this.g_oColumnsRS, Index, "PrimaryKey", s2, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						if (SearchResult != null)
						{
							// Columns of type 4 or 5 get an empty total. The else branch covers
							// every other type, because type 5 has already been handled here.
							if (SearchResult.Type == 4 || SearchResult.Type == 5)
							{
								LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, CN]).Value2 = string.Empty;
							}
							else if (SearchResult.Type != 5)
							{
								// If this cell on sheet iTHSheet + 1 already has a formula
								// containing "DIF", that formula is kept and no sum is written.
								if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet + 1].Cells[Sheet1Bottom + 2, CN].Formula).IndexOf("DIF") + 1 == 0)
								{
									s1 = LegacyReportsStaticFunctions.NumToXlLetter(CN);
									if (Sheet1Bottom < 13)
									{
										@Index = "=SUM(" + s1 + Conversion.Str(((int) 13)).Trim() + ":" + s1 + Conversion.Str(((int) 13)).Trim() + ")".Trim();

									}
									else
									{
										@Index = "=SUM(" + s1 + Conversion.Str(((int) 13)).Trim() + ":" + s1 + Conversion.Str((Sheet1Bottom + 1)).Trim() + ")".Trim();
									}


									// Totals of type 3 get a two-decimal number format chosen by
									// locale, with negatives in red; other types keep the format
									// the cell already has.
									if (SearchResult.Type == 3)
									{
										if (Localizer.IsFrenchCanada)
										{
											LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, CN]).NumberFormat = "_(\x2a #,##0.00_);[Red]_(\x2a \x28#,##0.00\x29;_(0.00_);@";

										}
										else
										{
											LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, CN]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";

										}

									}

									LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, CN]).Formula = @Index;
								}
							}
						}
					}
				}

				iRightColumn = Sheet1Left + iNumberOfColumns - 1;

				xlRange = null;
				// Styles the whole totals row from column 1 to the last report column, so the
				// marker and label cells are styled too.
				xlRange = LegacyReportsGlobalVariables.oxlAPP.get_Range(LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, 1], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 2, iRightColumn]);


				

				xlRange.Interior.SetColorIndexSafely(11);

				xlRange.Font.SetColorIndexSafely(2);



				xlRange.Font.SetBoldSafely(true);
				
				SearchResult = null;
				LegacyReportsGlobalVariables.oxlAPP.Rows[Sheet1Bottom + 2].Hidden = false;


			}
			catch (Exception exc)
			{
				
				// Errors go back to the caller unchanged.
				throw;
			}
			return null;


		
		}
		
		/// <summary>
		/// Returns the column two past the last report column, plus two more for each
		/// JeColumnCollection entry. For example, Sheet1Left 1, 10 columns and 3 entries give 1 +
		/// 10 + 6 + 1 = 18.
		/// </summary>
		private int TotalCol()

		{
			int result = default;
			try
			{


				int istoreTotal;
				istoreTotal = Sheet1Left + iNumberOfColumns + (JeColumnCollection.Count) * 2 + 1;
				result = istoreTotal;

			}
			catch (Exception exc)
			{
				
				throw;
			}

			return result;

		}

		#endregion
	}


	
}
