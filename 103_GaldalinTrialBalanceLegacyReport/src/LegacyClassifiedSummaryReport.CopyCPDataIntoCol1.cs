/*
 * Writes a column-A formula into the first worksheet that copies a chosen column, or its
 * difference from the prior-year column, and fills it down the report rows. CopyCPDataIntoCol1
 * looks the column up in the Columns table, fetches the prior-year column UID and calls
 * FindColumnInSheet1 to locate both columns in header row 11. The shared Excel application,
 * Sheet1Top, Sheet1Bottom and Sheet1Right set the target range. GetCurrentFirstSumValue and
 * GetCurrentSecondSumValue pull the two numbers out of a formula's argument list.
 */
using System;
using System.Data;
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;

using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.Common.UpgradeHelpers.WinAPI;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Office;

using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Data;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		/// <summary>
		/// Returns null on every path. A new formula is written only when sColumn parses as a
		/// non-negative number and the search result type is Unknown or AccountingPeriod.
		/// </summary>
		private object CopyCPDataIntoCol1(string sColumn)
		{
			try
			{
				TBSearchResult tBSearchResult = null;
				string szPriorGUID = string.Empty;
				int iTempCol = 0;
				string szTempCol = string.Empty;
				int iPriorTempCol = 0;
				string szPriorTempCol = string.Empty;
				double dColumn = 0.0;
				if (double.TryParse(sColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dColumn))
				{
					if (Conversion.Val(sColumn) >= 0.0)
					{
						string sTable = "Columns";
						tBSearchResult = this.g_GlobalTBSearch.Search(ref this.g_oColumnsRS, sTable, "PrimaryKey", sColumn, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						// The prior-year lookup passes the found Sequence only when a current
						// column ID exists. Otherwise it passes -1.
						if (tBSearchResult.Type == TBSearchResult.Types.Unknown || tBSearchResult.Type == TBSearchResult.Types.AccountingPeriod)
						{
							if (tBSearchResult.CurrentColID > 0)
							{
								AccessDataLayer priorRS = null;
								int priorTrialBalanceIntId = 0;
								szPriorGUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), tBSearchResult.Sequence, ref priorRS, ref priorTrialBalanceIntId).ToString();
							}
							else
							{
								AccessDataLayer priorRS2 = null;
								int priorTrialBalanceIntId = 0;
								szPriorGUID = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), -1, ref priorRS2, ref priorTrialBalanceIntId).ToString();
							}
							// A column that is not found yields 0, and column A then receives the
							// value 0.
							iTempCol = this.FindColumnInSheet1(1, sColumn);
							iPriorTempCol = this.FindColumnInSheet1(1, szPriorGUID);
							if (iTempCol > 0)
							{
								// Conversion.Str puts a leading space before positive numbers, so
								// Trim is needed. For example, if the letters are F and H and
								// Sheet1Top is 12, the cell gets =F12-H12. When the prior letter
								// is empty it gets =F12.
								szTempCol = LegacyReportsStaticFunctions.NumToXlLetter(iTempCol);
								szPriorTempCol = LegacyReportsStaticFunctions.NumToXlLetter(iPriorTempCol);
								if (szPriorTempCol.Length > 0)
								{
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Value2 = "=" + szTempCol + Conversion.Str(this.Sheet1Top).Trim() + "-" + szPriorTempCol + Conversion.Str(this.Sheet1Top).Trim();
								}
								else
								{
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Value2 = "=" + szTempCol + Conversion.Str(this.Sheet1Top).Trim();
								}
							}
							else
							{
								((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Value2 = 0;
							}
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Select();
							// Clears any copy marquee before AutoFill runs from the selected top
							// cell. The fill runs only when the report has more than one row.
							LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = 0;
							if (this.Sheet1Top < this.Sheet1Bottom)
							{
								((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range["A" + Conversion.Str(this.Sheet1Top).Trim() + ":A" + Conversion.Str(this.Sheet1Bottom).Trim()], XlAutoFillType.xlFillDefault);
							}
							// Switching to automatic makes Excel recalculate the filled formulas.
							// The workbook is then left in manual mode.
							LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
							LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
						}
					}
					else
					{
						szPriorGUID = sColumn;
					}
				}
				string result = null;
				return result;
			}
			catch (Exception ex)
			{
				throw;
			}
		}

		/// <summary>
		/// Returns the 1-based worksheet column whose header matches sColumnUID, or 0 when there is
		/// no match. Null or empty input gives 0.
		/// </summary>
		private int FindColumnInSheet1(int iSheet, string sColumnUID)
		{
			int result;
			try
			{
				int iFoundCol = 0;
				int iStartCol = 0;
				int iEndCol = 0;
				int iHeaderRow = 0;
				if (sColumnUID != null && sColumnUID.Length > 0)
				{
					if (iSheet == 1)
					{
						iHeaderRow = 11;
						// Data columns start at D when D11 reads RootID1, and at E otherwise.
						if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Cells[iHeaderRow, 4]).Value) == "RootID1")
						{
							iStartCol = 4;
						}
						else
						{
							iStartCol = 5;
						}
						iEndCol = this.Sheet1Right;
						// The comparison is binary, so it is case-sensitive. Account maps straight
						// to column 4, and Description deliberately returns 0.
						if (Operators.CompareString(sColumnUID, "Account", false) == 0)
						{
							iFoundCol = 4;
						}
						else if (Operators.CompareString(sColumnUID, "Description", false) == 0)
						{
							iFoundCol = 0;
						}
						else
						{
							int iCol = iStartCol;
							while (iCol <= iEndCol)
							{
								// Val reads the leading number of the UID, so headers are matched
								// numerically against it.
								if (GaldalinConvert.ToDouble(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Cells[iHeaderRow, iCol]).Value) == Conversion.Val(sColumnUID))
								{
									iFoundCol = iCol;
									break;
								}
								iCol++;
							}
						}
					}
					else
					{
						// For other sheets the search uses HeaderCollection instead of cells. It
						// compares trimmed names exactly from the third entry on and returns that
						// entry's stored Column.
						iStartCol = 3;
						iHeaderRow = 10;
						iEndCol = this.HeaderCollection.Count;
						int iCol = iStartCol;
						while (iCol <= iEndCol)
						{
							if (((CellInfo)this.HeaderCollection[iCol - 1]).Name.Trim() == sColumnUID)
							{
								iFoundCol = ((CellInfo)this.HeaderCollection[iCol - 1]).Column;
								break;
							}
							iCol++;
						}
					}
				}
				else
				{
					iFoundCol = 0;
				}
				result = iFoundCol;
			}
			catch (Exception ex)
			{
				throw;
			}
			return result;
		}

		/// <summary>
		/// Returns the first argument of a formula's parenthesised list, such as 3 for SUM(3,7).
		/// Empty formulas give 0.
		/// </summary>
		private int GetCurrentFirstSumValue(string sFormula)
		{
			int result;
			try
			{
				int iSumValue = 0;
				try
				{
					string sString = string.Empty;
					int iParsedValue = 0;
					if (sFormula.Trim().Length != 0)
					{
						sString = GlobalFunctions.FindAfter(sFormula, "(");
						iParsedValue = GaldalinConvert.ToInt32(GlobalFunctions.Find_Before(sString, ","));
						iSumValue = iParsedValue;
					}
					else
					{
						iSumValue = 0;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
				result = iSumValue;
			}
			catch (Exception ex2)
			{
				throw;
			}
			return result;
		}

		/// <summary>
		/// Returns the second argument of the list, such as 7 for SUM(3,7). It gives 0 when the
		/// text before the closing parenthesis is empty.
		/// </summary>
		private int GetCurrentSecondSumValue(string sFormula)
		{
			int result;
			try
			{
				int iSumValue = 0;
				try
				{
					string sString = string.Empty;
					string sSumValue = string.Empty;
					if (sFormula.Trim().Length != 0)
					{
						sString = GlobalFunctions.FindAfter(sFormula, "(");
						sString = GlobalFunctions.FindAfter(sString, ",");
						sSumValue = GlobalFunctions.Find_Before(sString, ")");
						if (sSumValue.Length != 0)
						{
							iSumValue = GaldalinConvert.ToInt32(sSumValue);
						}
					}
					else
					{
						iSumValue = 0;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
				result = iSumValue;
			}
			catch (Exception ex2)
			{
				throw;
			}
			return result;
		}
	}
}
