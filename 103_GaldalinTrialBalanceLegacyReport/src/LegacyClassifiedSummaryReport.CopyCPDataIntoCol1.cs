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
		/// Writes column A rows Sheet1Top..Sheet1Bottom as the current-period column minus its
		/// prior-year column, e.g. "=F12-H12" filled down; if no prior-year column is found the
		/// formula is just "=F12". Non-numeric or negative input leaves the sheet untouched. Always
		/// returns null.
		/// </summary>
		private object CopyCPDataIntoCol1(string sColumn)
		{
			try
			{
				TBSearchResult tBSearchResult = null;
				string text = string.Empty;
				int num = 0;
				string text2 = string.Empty;
				int num2 = 0;
				string text3 = string.Empty;
				double num3 = 0.0;
				if (double.TryParse(sColumn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out num3))
				{
					if (Conversion.Val(sColumn) >= 0.0)
					{
						string text4 = "Columns";
						tBSearchResult = this.g_GlobalTBSearch.Search(ref this.g_oColumnsRS, text4, "PrimaryKey", sColumn, LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
						if (tBSearchResult.Type == TBSearchResult.Types.Unknown || tBSearchResult.Type == TBSearchResult.Types.AccountingPeriod)
						{
							// A positive CurrentColID passes the search sequence to the prior-year
							// lookup; otherwise -1 is passed.
							if (tBSearchResult.CurrentColID > 0)
							{
								AccessDataLayer priorRS = null;
								int num4 = 0;
								text = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), tBSearchResult.Sequence, ref priorRS, ref num4).ToString();
							}
							else
							{
								AccessDataLayer priorRS2 = null;
								int num5 = 0;
								text = AoDB.GetPriorYearColUID(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceGuid, GaldalinConvert.ToInt32(sColumn), -1, ref priorRS2, ref num5).ToString();
							}
							// Column identifiers are matched against header row 11 of sheet 1; a
							// result of 0 means not found, which writes a literal 0 instead of a
							// formula.
							num = this.FindColumnInSheet1(1, sColumn);
							num2 = this.FindColumnInSheet1(1, text);
							if (num > 0)
							{
								text2 = LegacyReportsStaticFunctions.NumToXlLetter(num);
								text3 = LegacyReportsStaticFunctions.NumToXlLetter(num2);
								if (text3.Length > 0)
								{
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Value2 = "=" + text2 + Conversion.Str(this.Sheet1Top).Trim() + "-" + text3 + Conversion.Str(this.Sheet1Top).Trim();
								}
								else
								{
									((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Value2 = "=" + text2 + Conversion.Str(this.Sheet1Top).Trim();
								}
							}
							else
							{
								((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Value2 = 0;
							}
							((Range)LegacyReportsGlobalVariables.oxlAPP.Cells[this.Sheet1Top, 1]).Select();
							LegacyReportsGlobalVariables.oxlAPP.CutCopyMode = 0;
							// AutoFill needs a range larger than the seed cell, so a single-row
							// block keeps only the formula written above.
							if (this.Sheet1Top < this.Sheet1Bottom)
							{
								((Range)LegacyReportsGlobalVariables.oxlAPP.Selection).AutoFill(LegacyReportsGlobalVariables.oxlAPP.Range["A" + Conversion.Str(this.Sheet1Top).Trim() + ":A" + Conversion.Str(this.Sheet1Bottom).Trim()], XlAutoFillType.xlFillDefault);
							}
							// Toggling to automatic and back forces one recalculation of the new
							// formulas while leaving the workbook in manual mode afterwards.
							LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationAutomatic;
							LegacyReportsGlobalVariables.oxlAPP.Calculation = XlCalculation.xlCalculationManual;
						}
					}
					else
					{
						text = sColumn;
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
		/// Returns the 1-based sheet column holding sColumnUID, or 0 when empty, unmatched or
		/// "Description". For sheet 1, "Account" maps to column 4.
		/// </summary>
		private int FindColumnInSheet1(int iSheet, string sColumnUID)
		{
			int num2;
			try
			{
				int num = 0;
				int num3 = 0;
				int num4 = 0;
				int num5 = 0;
				if (sColumnUID != null && sColumnUID.Length > 0)
				{
					if (iSheet == 1)
					{
						num5 = 11;
						// The scan starts at column 4 when the header row holds "RootID1" there,
						// otherwise at column 5, and runs to Sheet1Right inclusive.
						if (Convert.ToString(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Cells[num5, 4]).Value) == "RootID1")
						{
							num3 = 4;
						}
						else
						{
							num3 = 5;
						}
						num4 = this.Sheet1Right;
						if (Operators.CompareString(sColumnUID, "Account", false) == 0)
						{
							num = 4;
						}
						else if (Operators.CompareString(sColumnUID, "Description", false) == 0)
						{
							num = 0;
						}
						else
						{
							int num6 = num3;
							while (num6 <= num4)
							{
								// Headers are compared numerically, so an identifier like "12"
								// matches a cell holding 12.0.
								if (GaldalinConvert.ToDouble(((Range)((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[iSheet]).Cells[num5, num6]).Value) == Conversion.Val(sColumnUID))
								{
									num = num6;
									break;
								}
								num6++;
							}
						}
					}
					else
					{
						// For other sheets the match is by trimmed header name in
						// HeaderCollection, skipping its first two entries; the stored Column is
						// returned.
						num3 = 3;
						num5 = 10;
						num4 = this.HeaderCollection.Count;
						int num7 = num3;
						while (num7 <= num4)
						{
							if (((CellInfo)this.HeaderCollection[num7 - 1]).Name.Trim() == sColumnUID)
							{
								num = ((CellInfo)this.HeaderCollection[num7 - 1]).Column;
								break;
							}
							num7++;
						}
					}
				}
				else
				{
					num = 0;
				}
				num2 = num;
			}
			catch (Exception ex)
			{
				throw;
			}
			return num2;
		}

		/// <summary>
		/// Reads the number between "(" and the first ","; e.g. "=SUM(5,20)" gives 5. Blank input
		/// gives 0; parse errors are shown to the user and also give 0.
		/// </summary>
		private int GetCurrentFirstSumValue(string sFormula)
		{
			int result;
			try
			{
				int num = 0;
				try
				{
					string sString = string.Empty;
					int num2 = 0;
					if (sFormula.Trim().Length != 0)
					{
						sString = GlobalFunctions.FindAfter(sFormula, "(");
						num2 = GaldalinConvert.ToInt32(GlobalFunctions.Find_Before(sString, ","));
						num = num2;
					}
					else
					{
						num = 0;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
				result = num;
			}
			catch (Exception ex2)
			{
				throw;
			}
			return result;
		}

		/// <summary>
		/// Reads the number between the first "," and ")"; e.g. "=SUM(5,20)" gives 20. Blank input
		/// or nothing before ")" gives 0.
		/// </summary>
		private int GetCurrentSecondSumValue(string sFormula)
		{
			int result;
			try
			{
				int num = 0;
				try
				{
					string sString = string.Empty;
					string text = string.Empty;
					if (sFormula.Trim().Length != 0)
					{
						sString = GlobalFunctions.FindAfter(sFormula, "(");
						sString = GlobalFunctions.FindAfter(sString, ",");
						text = GlobalFunctions.Find_Before(sString, ")");
						if (text.Length != 0)
						{
							num = GaldalinConvert.ToInt32(text);
						}
					}
					else
					{
						num = 0;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
				result = num;
			}
			catch (Exception ex2)
			{
				throw;
			}
			return result;
		}
	}
}
