/*
 * Formats a range of worksheet columns in the shared Excel application, choosing each column's
 * number format, width and alignment from its header text in row 10. "Account" and "Description"
 * headers get fixed handling. A numeric header is treated as a key: it is looked up in the Columns
 * table through the global search object, and the type it returns picks the format. After the
 * loop, row 12 gets the date format and is centred and bold. A failure in one column is traced and
 * the loop moves on to the next.
 */
namespace Galdalin.TrialBalance.LegacyReports
{

using System;
using System.Globalization;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin;
using UpgradeHelpers.VB6.Utils;

public partial class LegacyClassifiedSubgroupReport : LegacyReport
{
/// <summary>
/// iColStart and iColEnd are inclusive Excel column numbers. iType from 1 to 3 makes Account
/// columns centred and 15 wide. The method returns null on every path.
/// </summary>
public object FormatColumn(int iColStart, int iColEnd, int iType)
{
	object return_v = default(object);
	try
	{
		string sColLetter = String.Empty; string sCellData = String.Empty; TBSearchResult oResult = null; Microsoft.Office.Interop.Excel.Range oCol; int i = 0; double iDoubleCheck = 0; string wb = null;
		sColLetter = string.Empty;
		sCellData = string.Empty;
		oResult = null;
		oCol = default(Microsoft.Office.Interop.Excel.Range);
		for (i = iColStart; i <= iColEnd; i++)
		{
			// Each column has its own try, so an exception in one column is traced at the inner
			// catch and the loop goes on with the next column.
			try
			{
				
			//set the excel widow to that column
			((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).Select();
			//will contain values like Account or Segment names to identify those columns as Ident/Text types
			sCellData = Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i]).Value);
			//get letter value of column
			sColLetter = LegacyReportsStaticFunctions.NumToXlLetter(i).Trim() + ":" + LegacyReportsStaticFunctions.NumToXlLetter(i).Trim();
			//recall that column
			((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[sColLetter, Type.Missing]).Select();
			// A "HIDDEN" header skips the number format and AutoFit, but the header checks further
			// down still run for that column.
			if (sCellData != "HIDDEN")
			{
				//cell formatting and shrink to fit
				oCol = (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[sColLetter, Type.Missing];
				// Description columns keep their existing format. Every other visible column gets
				// two decimals, with negatives shown red in parentheses. For Account columns this
				// is later replaced by the text format "@".
				if (sCellData != "Description")
				{
					oCol.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
				}
				oCol.AutoFit();
				// AutoFit can shrink a column a lot, so narrow results are raised to a floor. An
				// empty header gives 4, a header starting with "UQ-" gives 7, and any other header
				// gives 15. For example, header "Net" fitted to 9 becomes 15, while a width of 20
				// is left unchanged.
				if (GaldalinConvert.ToDouble(oCol.ColumnWidth) < 15)
				{
					//set minimum to go to small widths
					if (string.IsNullOrEmpty(sCellData))
					{
						oCol.ColumnWidth = (object)4;
					}
					else if (Strings.Left(sCellData, 3) == "UQ-")
					{
						oCol.ColumnWidth = (object)7;
					}
					else
					{
						oCol.ColumnWidth = (object)15;
					}
				}
			}
			//handle Account column
			if (sCellData == "Account")
			{
				//the column IS an Account Id column
				//recall the column
				((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).NumberFormat = "@";
				// alignment is outside of the non ident default width/alignment
				if (iType >= 1 && iType <= 3)
				{
					((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
					((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).ColumnWidth = (object)15;
				}
			}
			else if (sCellData == "Description")
			{
				
				((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.Constants.xlLeft;
			}
			else
			{
				
				
				//check if this column was added as a formatted column - PLUS added check if numeric
				iDoubleCheck = 0;
				// Only headers that parse as numbers under the current culture reach the lookup,
				// for example "37". A header that does not parse but contains "ID" has its column
				// width set to zero, which hides it.
				if (double.TryParse(sCellData, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out iDoubleCheck))
				{
					// A header of zero or a negative number skips the lookup, so that column gets
					// no further format.
					if (StringsHelper.ToDoubleSafe(sCellData) > 0)
					{
						wb = "Columns";
						// Searches the "Columns" table by PrimaryKey, using the header value.
						// g_oColumnsRS is passed by ref, so the search may replace it. A null
						// result leaves the column as formatted above.
						oResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, wb, "PrimaryKey", sCellData, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						if (oResult != null)
						{
							switch(oResult.Type)
							{
								// Type 5 resets the column to General, which removes the
								// two-decimal format set earlier.
								case 5:
									//this is a LOOKUP CODE field
									//format text field
									((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).NumberFormat = "General";
									break;
								// Types 1, 2, 3 and 6 right-align the data from row 12 to
								// Sheet1Bottom. Only type 3 also gets a number format, and it uses
								// a different pattern when the French-Canada locale is active.
								case 1:
								case 2:
								case 3:
								case 6:
									//this is a TEXT field
									//or a CURRENCY or PERCENTAGE FIELD
									//SELECT THIS CELL TO FORMAT WHOLE COLUMN
									//format as appropriate
									LegacyReportsGlobalVariables.oxlAPP.Range[(Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[12, i], (Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom, i]].Select();
									((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Selection).HorizontalAlignment = (int) Microsoft.Office.Interop.Excel.Constants.xlRight;
									
									if (oResult.Type == 3)
									{
										//change formatting for FRENCH
										if (Localizer.IsFrenchCanada == true)
										{
											((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
										}
										else
										{
											((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
										}
									}
									break;

								// For any other type, a header one or two columns to the left that
								// contains "ID" caps this column at width 12. The one-column-left
								// check is tried first.
								default:
									//GET THE PREVIOUS COLUMN ARE SEE IF ITS THE Group ID values
									if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1]).Value) != null && Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 1]).Value).IndexOf("ID") >= 0)
									{
										if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).ColumnWidth) > 12)
										{
											((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).ColumnWidth = (object)12;
										}
									}
									else if (Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 2]).Value) != null && Convert.ToString(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[10, i - 2]).Value).IndexOf("ID") >= 0)
									{
										if (GaldalinConvert.ToDouble(((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).ColumnWidth) > 12)
										{
											((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).ColumnWidth = (object)12;
										}
									}
									else
									{
										//added to check for PDIFF column
										switch(oResult.Type)
										{
											// Only a type 4 column whose formula contains "PDIFF"
											// gets the percentage format. Other types in this
											// branch keep their earlier format.
											case 4:
												if ((oResult.Formula.IndexOf("PDIFF") >= 0))
												{
													//format percentage
													((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
												}
												break;
										}
									}
									break;
								
							}
						}
					}
				}
				else if (!string.IsNullOrEmpty(sCellData) && (sCellData.IndexOf("ID")) >= 0)
				{
					((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Columns[i, Type.Missing]).ColumnWidth = (object)0;
				}
			}
		}
		catch (Exception __exception)
		{
					// The exception is only traced. The loop continues with the next column
					// number.
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(__exception);
				}
			}
		((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).NumberFormat = m_sDateFormat;
		((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignCenter;
		((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).Font.SetBoldSafely(true);
		 // Clears the last search result after all columns and row 12 are done.
		 oResult = null;
	} 
	catch (Exception __exception) 
	{
		// Catches failures outside the per-column handler, such as formatting row 12. These are
		// traced, and the method still returns null.
		Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(__exception);
		
	}
	 // Callers get nothing back from this method; its only effect is on the worksheet.
	 return_v = null;
	return return_v;
	} //endfunc

}

} //end of root namespace
