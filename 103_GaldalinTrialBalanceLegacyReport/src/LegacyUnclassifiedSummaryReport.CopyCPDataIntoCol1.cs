/*
 * Fills column A of the first worksheet with formulas giving one report column's values, less its
 * prior-year column's values when that column is also on the sheet. CopyCPDataIntoCol1 looks up
 * the column key in the columns recordset and asks the database for the matching prior-year column
 * id. It then uses FindColumnInSheet1 to turn both ids into sheet column positions. It writes one
 * formula at row Sheet1Top, autofills it down to Sheet1Bottom, and recalculates once before going
 * back to manual calculation.
 */
using System;
using System.Data;
using Excel = Microsoft.Office.Interop.Excel;
using System.Globalization;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using System.Runtime.CompilerServices;

namespace Galdalin.TrialBalance.LegacyReports
{
public partial class LegacyUnclassifiedSummaryReport 
		: LegacyReport
{
	
	/// <summary>
	/// Always returns null, so its only effect is on the workbook; an empty or non-numeric sColumn
	/// leaves the sheet untouched.
	/// </summary>
	private object CopyCPDataIntoCol1(string sColumn)
	{
		object result = null;
		string sColUID = "";
		int iTarget = 0;
		string sSource = "";
		int iSource = 0;
		string sCurrentColUID = "";
		TBSearchResult structResult = default(TBSearchResult);
		string sWhere = "";
	
		double tempRefParam = 0;
		// Only numeric keys go on, so "12" is processed while "Account" falls straight through to
		// the return.
		if (double.TryParse(sColumn, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out tempRefParam))
		{
			if (Conversion.Val(sColumn) >= 0)
			{
				
				sWhere = "Columns";
				structResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sWhere, "PrimaryKey", sColumn, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
				
				if (structResult.Type == TBSearchResult.TBSearchResultType.ColumnRow || structResult.Type == TBSearchResult.TBSearchResultType.ColumnTitleOnlyRow)
				{
					
					// A row with a current column id passes its Sequence to the prior-year lookup;
					// otherwise -1 is passed instead.
					if (structResult.CurrentColID > 0)
					{
						
						sCurrentColUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), structResult.Sequence, ref  LegacyReportsGlobalVariables.gConnectionObject, ref  LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
					}
					else
					{
						
						sCurrentColUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), -1, ref  LegacyReportsGlobalVariables.gConnectionObject, ref  LegacyReportsGlobalVariables.gTrialBalanceIntID).ToString();
					}
					
					iTarget = FindColumnInSheet1(1, sColumn);
					
					iSource = FindColumnInSheet1(1, sCurrentColUID);
					if (iTarget > 0)
					{
						
						sColUID = LegacyReportsStaticFunctions.NumToXlLetter(iTarget);
						
						sSource = LegacyReportsStaticFunctions.NumToXlLetter(iSource);
						// An empty source letter means the prior-year column wasn't placed, so the
						// formula just repeats the target column.
						if (sSource.Length > 0)
						{
							
							// With letters G and E and Sheet1Top 15, the cell gets "=G15-E15".
							LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = "=" + sColUID + System.Convert.ToString(Sheet1Top).Trim() + "-" + sSource + System.Convert.ToString(Sheet1Top).Trim();
						}
						else
						{
							
							LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = "=" + sColUID + System.Convert.ToString(Sheet1Top).Trim();
						}
					}
					else
					{
						
						// When the target column isn't on the sheet, the constant 0 is still
						// filled down the whole range.
						LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Value2 = 0;
					}
					
					LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1].Select();
					
					LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = 0;
					// AutoFill shifts the relative row in the formula, so each row r gets the same
					// subtraction for row r; a single-row range needs no fill.
					if (Sheet1Top < Sheet1Bottom)
					{
						//Rows to copy formulas to are held in the set range
						LegacyReportsGlobalVariables.oxlAPP.Selection.AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range["A" + System.Convert.ToString(Sheet1Top).Trim() + ":A" + System.Convert.ToString(Sheet1Bottom).Trim()], Excel.XlAutoFillType.xlFillDefault);
					}				
					// Switching to automatic forces Excel to evaluate the new formulas, then
					// manual mode is restored.
					LegacyReportsGlobalVariables.oxlAPP.Calculation = Excel.XlCalculation.xlCalculationAutomatic;
					LegacyReportsGlobalVariables.oxlAPP.Calculation = Excel.XlCalculation.xlCalculationManual;
				}
			}
			else
			{
				
				// A negative numeric key only sets this local and makes no sheet change.
				sCurrentColUID = sColumn;
			}
		}
	
		
		result = null;
		return result;
	}
	
	/// <summary>
	/// Returns the 1-based sheet column holding sColumnUID, or 0 when it isn't found or the id is
	/// empty.
	/// </summary>
	private int FindColumnInSheet1(int iSheet, string sColumnUID)
	{
		int result = 0;
		int iPos = 0;
		int iDispRow = 0;
		int iDispCol = 0;
		int iTemp = 0;
		
		string sTemp = null;
		double dTest = 0;
		int EndTemp = 0;
		
		
		iPos = 0;
		
		iDispRow = 0;
		
		iDispCol = 0;
		if (sColumnUID.Length > 0)
		{
			
			if (iSheet == 1)
			{
				
				iDispRow = 11;
				
				// The first data column on sheet 1 is D when D11 holds "RootID1", and E otherwise.
				if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Cells[iDispRow, 4].Value) == "RootID1")
				{
					
					iDispCol = 4;
				}
				else
				{
					
					iDispCol = 5;
				}

				
				EndTemp = Sheet1Right;
				// "Account" always maps to column 4 and "Description" always maps to 0, without
				// scanning the header row.
				if (sColumnUID == "Account")
				{
					
					iPos = 4;
				}
				else if (sColumnUID == "Description")
				{
					
					iPos = 0;
				}
				else
				{
					for (iTemp = iDispCol; iTemp <= EndTemp; iTemp += 1)
					{
						sTemp = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Cells[iDispRow, iTemp].Value);					
						dTest = 0;
						// Headers are compared as numbers, so a header of "12.0" matches the id
						// "12".
						if (double.TryParse(sTemp, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dTest))
						{
							if (dTest == Conversion.Val(sColumnUID))
							{
								
								iPos = iTemp;
								break;
							}
						}
					}
				}
			}
			else
			{
				
				iDispCol = 3;
				
				iDispRow = 10;
				
				EndTemp = HeaderCollection.Count;
				
				// Other sheets are searched by trimmed header name, starting at the third entry of
				// HeaderCollection.
				for (iTemp = iDispCol; iTemp <= EndTemp; iTemp += 1)
				{
					if (((CellInfo)HeaderCollection[iTemp - 1]).Name.Trim() == sColumnUID)
					{
						
						iPos = ((CellInfo)HeaderCollection[iTemp - 1]).Column;
						break;
					}
				}
			}
		}
		else
		{
			
			iPos = 0;
		}
	
		
		result = iPos;
		return result;
	}
}
}
