/*
 * Writes a formula into column A of the active sheet for every row from Sheet1Top to Sheet1Bottom,
 * pointing at a chosen report column and subtracting its prior-year column when one is found on
 * the sheet. CopyCPDataIntoCol1 looks up the column record and its prior-year id, then uses
 * FindColumnInSheet1 to turn both ids into sheet column numbers before building the formula. All
 * Excel work goes through the shared oxlAPP in LegacyReportsGlobalVariables. Two helpers also pull
 * integer arguments out of formula text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop;
using Microsoft.VisualBasic;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.CommonLibrary.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport
		: LegacyReport
	{
		private object CopyCPDataIntoCol1(string sColumn)
		{
			object CopyCPDataIntoCol1 = null;
			TBSearchResult oTempColRS = null;
			string szPriorGUID = String.Empty;
			int iTempCol = 0;
			string szTempCol = String.Empty;
			int iPriorTempCol = 0;
			string szPriorTempCol = String.Empty;
			double TempD = 0;
			// Select the values from the prior year, and put those in the top row
			if (Double.TryParse(sColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out TempD))
			{
				// Only a numeric, non-negative column id gets a formula; a negative id leaves the
				// sheet untouched.
				if (Conversion.Val(sColumn) >= 0)
				{
					string tsql = "Columns";
					oTempColRS = g_GlobalTBSearch.Search(ref g_oColumnsRS, tsql, "PrimaryKey", sColumn, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
					// Only Dollar and Number columns get a formula; other column types leave
					// column A unchanged.
					if (oTempColRS.Type == (int) ColumnType.Dollar ||
						oTempColRS.Type == (int) ColumnType.Number)
					{
						// A column with a positive CurrentColID passes its Sequence to the
						// prior-year lookup; otherwise -1 is passed in its place.
						if (oTempColRS.CurrentColID > 0)
						{
							szPriorGUID = (AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), oTempColRS.Sequence, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID)).ToString();
						}
						else
						{
							szPriorGUID = (AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), -1, ref LegacyReportsGlobalVariables.gConnectionObject, ref LegacyReportsGlobalVariables.gTrialBalanceIntID)).ToString();
						}
						// These are sheet column numbers from FindColumnInSheet1, and 0 means the
						// id was not found in the header row.
						iTempCol = (int) FindColumnInSheet1(1, sColumn);
						iPriorTempCol = (int) FindColumnInSheet1(1, szPriorGUID);
						if (iTempCol > 0)
						{
							szTempCol = (string) LegacyReportsStaticFunctions.NumToXlLetter(iTempCol);
							szPriorTempCol = (string) LegacyReportsStaticFunctions.NumToXlLetter(iPriorTempCol);
							// Decides between a difference formula and a plain reference. For
							// example, with szTempCol "F", szPriorTempCol "H" and Sheet1Top 12 the
							// cell gets "=F12-H12". Conversion.Str puts a leading space before
							// positive numbers, so Trim is needed to keep the reference valid.
							if (szPriorTempCol.Length > 0)
							{
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1]).Value2 = "=" + szTempCol + Conversion.Str(Sheet1Top).Trim() + "-" + szPriorTempCol + Conversion.Str(Sheet1Top).Trim();
							}
							else
							{
								((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1]).Value2 = "=" + szTempCol + Conversion.Str(Sheet1Top).Trim();
							};
						}
						else
						{
							((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1]).Value2 = 0;
						};
						((Range) LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, 1]).Select();
						LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = default(XlCutCopyMode);
						// AutoFill runs only when there is more than one row. The relative
						// references then shift row by row, so row 13 gets "=F13-H13".
						if (Sheet1Top < Sheet1Bottom)
						{
							((Range) LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.get_Range("A"+Conversion.Str(Sheet1Top).Trim()+":A"+Conversion.Str(Sheet1Bottom).Trim(), Type.Missing), XlAutoFillType.xlFillDefault);
						};
						// Switching to automatic and straight back to manual forces one
						// recalculation and still leaves the workbook in manual mode.
						LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
						LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
					};
				}
				else
				{
					szPriorGUID = sColumn;
				}
				;
			}
			return CopyCPDataIntoCol1;
		}
		private int FindColumnInSheet1(int iSheet, string sColumnUID)
		{
			int FindColumnInSheet1 = 0;
			int iRowNum = 0;
			int iStartCol = 0;
			int iRow = 0;
			int iEndCol = 0;
			int iColNum = 0;
			if (sColumnUID.Length > 0)
			{
				if (iSheet == 1)
				{
					// On sheet 1 the column ids sit in header row 11. If D11 holds "RootID1" the
					// scan starts at column 4, otherwise at column 5, and it runs through
					// Sheet1Right.
					iRow = 11;
					if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Cells[iRow, 4].Value) == "RootID1")
					{
						iRowNum = 4;
					}
					else
					{
						iRowNum = 5;
					};
					iEndCol = Sheet1Right;
					if (sColumnUID == "Account")
					{
						FindColumnInSheet1 = 4;
					}
					else if (sColumnUID == "Description")
					{
						// "Description" returns 0, so callers treat it like a column that was not
						// found.
						FindColumnInSheet1 = 0;
					}
					else
					{
						for (var iCol = iRowNum; iCol <= iEndCol; iCol++)
						{
							// The id goes through Conversion.Val before the comparison. For
							// example, "12abc" becomes "12", and the first matching cell wins.
							if (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet].Cells[iRow, iCol].Value) == Conversion.Val(sColumnUID).ToString())
							{
								FindColumnInSheet1 = iCol;
								break;
							}
							;
						}
					};
				}
				else
				{
					iRowNum = 3;
					iRow = 10;
					iEndCol = HeaderCollection.Count;
					// On other sheets the loop counts from 3 and reads HeaderCollection at i - 1.
					// The first entry whose trimmed Name equals the id gives its stored Column.
					for (int i = iRowNum; i <= iEndCol; i++)
					{
						if (((CellInfo) HeaderCollection[i - 1]).Name.Trim() == sColumnUID)
						{
							FindColumnInSheet1 = ((CellInfo) HeaderCollection[i - 1]).Column;
							break;
						}
						;
					}
				};
			}
			else
			{
				FindColumnInSheet1 = 0;
			}
			;
			return FindColumnInSheet1;
		}
		private int GetCurrentFirstSumValue(string sFormula)
		{
			int GetCurrentFirstSumValue = 0;
			string sParse = String.Empty;
			int iSumValue = 0;
			try
			{
				sParse = String.Empty;
				iSumValue = 0;
				// A blank formula returns 0. A null formula throws at Trim, is caught below and
				// also returns 0 after the error is shown.
				if (sFormula.Trim().Length == 0)
				{
					GetCurrentFirstSumValue = 0;
				}
				else
				{
					// The integer is the text FindAfter returns for "(" cut down by Find_Before at
					// ",". A conversion failure is traced and shown, and 0 is returned.
					sParse = GlobalFunctions.FindAfter(sFormula, "(");
					iSumValue = GaldalinConvert.ToInt32(GlobalFunctions.Find_Before(sParse, ","));
					GetCurrentFirstSumValue = (int) iSumValue;
				}
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return GetCurrentFirstSumValue;
		}
		private int GetCurrentSecondSumValue(string sFormula)
		{
			int GetCurrentSecondSumValue = 0;
			string sParse = String.Empty;
			string sSumValue = String.Empty;
			try
			{
				sParse = String.Empty;
				sSumValue = String.Empty;
				if (sFormula.Trim().Length == 0)
				{
					GetCurrentSecondSumValue = 0;
				}
				else
				{
					sParse = GlobalFunctions.FindAfter(sFormula, "(");
					sParse = GlobalFunctions.FindAfter(sParse, ",");
					sSumValue = GlobalFunctions.Find_Before(sParse, ")");
					// An empty segment between "," and ")" leaves the result at 0 instead of
					// converting an empty string.
					if (sSumValue.Length > 0)
					{
						GetCurrentSecondSumValue = GaldalinConvert.ToInt32(sSumValue);
					};
				}
			}
			catch (Exception excep)
			{
				GaldalinTrace.WriteException(excep);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), excep);
			}
			return GetCurrentSecondSumValue;
		}
	}
}
