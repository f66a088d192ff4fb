/*
 * Fills the value columns of one Excel report row for a trial balance summary and returns the
 * amount from the last balance-type or TBLink column handled, or 0 if none. The level first picks
 * a target, read from the sheet or taken from sGroup. Then each header column other than Account
 * and Description is blanked, left alone, given a converted formula, filled from TBMatrix or
 * filled from a TBLink lookup. It depends on shared state that must be set before the call: the
 * Excel application in LegacyReportsGlobalVariables, HeaderCollection, GroupingID and
 * g_oMatrixSheet4Dictionary.
 */
using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.LegacyReports.Enums;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{
		/// <summary>
		/// iLevel selects the target source and is also cast to TBLinkType, and iType (-1, 6 or 7)
		/// decides which variance and WpRef cells are blanked or skipped.
		/// </summary>
		private double ProcessTBLinkRow(int iLevel, int iRow, bool bShowLine, string sGroup = "", int iType = -1)
		{
			double result = 0;
			string sColumnName = string.Empty;
			string targetListData = string.Empty;
			string formula;
			int column = 0;
			string balanceTypeName = string.Empty;
			DbColumnType columnType = DbColumnType.Undefined;
			// Levels 1, 2, 3 and 5 set a target, and any other level leaves it empty, which is
			// then passed to TBLink as is.
			switch(iLevel)
			{
				case 3:
					targetListData = ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 5]).Text.ToString();
					break;
				case 2:
				{
					object cellValue = ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Value;
					// The check ignores case, but Find_Before is given the mixed-case marker; rows
					// without the marker fall back to sGroup.
					if(Convert.ToString(cellValue).ToUpper().IndexOf("ZZZZZTOTAL") >= 0)
					{
						targetListData = GlobalFunctions.Find_Before(Convert.ToString(cellValue), "zzzzzTotal");
					}
					else
					{
						targetListData = sGroup;
					}
					break;
				}
				case 1:
					targetListData = GlobalFunctions.Find_Before(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, 2]).Text.ToString(), "zzzzzTotal");
					break;
				default:
					if(iLevel == 5)
					{
						targetListData = sGroup;
					}
					break;
			}
			// HeaderCollection is zero-based while j starts at 1, hence every j - 1.
			for(int j = 1; j <= HeaderCollection.Count; j++)
			{
				sColumnName = ((CellInfo)HeaderCollection[j - 1]).Name;
				bool isValueColumn = sColumnName.ToUpper() != "ACCOUNT";
				if(isValueColumn)
				{
					isValueColumn = (sColumnName.ToUpper() != "DESCRIPTION");
				}
				if(isValueColumn)
				{
					formula = ((CellInfo)HeaderCollection[j - 1]).Formula;
					column = ((CellInfo)HeaderCollection[j - 1]).Column;
					columnType = (DbColumnType)((CellInfo)HeaderCollection[j - 1]).ColumnType;
					// Variance and WpRef cells are cleared only when iType is -1 at levels 1, 2 or
					// 5; for example, iType -1 at level 2 on a variance column gives an empty
					// cell.
					bool keepsValue = columnType != DbColumnType.VarianceColumnType || iType != -1 || (iLevel != 5 && iLevel != 2 && iLevel != 1);
					if(keepsValue)
					{
						keepsValue = (columnType != DbColumnType.WpRefColumnType || iType != -1 || (iLevel != 5 && iLevel != 2 && iLevel != 1));
					}
					if(!keepsValue)
					{
						((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Value2 = string.Empty;
					}
					else
					{
						// With iType 6 at levels 1, 2 or 5, or iType 7 at level 1, variance and
						// WpRef cells are neither cleared nor written and keep their content;
						// iType 7 at level 2 is written normally.
						bool isWrittenForType6 = columnType != DbColumnType.VarianceColumnType || iType != 6 || (iLevel != 5 && iLevel != 2 && iLevel != 1);
						if(isWrittenForType6)
						{
							isWrittenForType6 = (columnType != DbColumnType.WpRefColumnType || iType != 6 || (iLevel != 5 && iLevel != 2 && iLevel != 1));
						}
						bool isWrittenForType7Variance = isWrittenForType6;
						if(isWrittenForType7Variance)
						{
							isWrittenForType7Variance = (columnType != DbColumnType.VarianceColumnType || iType != 7 || iLevel != 1);
						}
						bool isWrittenForType7 = isWrittenForType7Variance;
						if(isWrittenForType7)
						{
							isWrittenForType7 = (columnType != DbColumnType.WpRefColumnType || iType != 7 || iLevel != 1);
						}
						bool isWritten = isWrittenForType7;
						if(isWritten)
						{
							// Formula columns never change result, so a row made only of formula
							// columns returns 0.
							bool hasFormula = !string.IsNullOrEmpty(formula);
							if(hasFormula)
							{
								if(bShowLine)
								{
									if(iLevel < 3)
									{
										// The total line is drawn only for levels 1 and 2, and
										// only when bShowLine is set.
										LegacyReportsStaticFunctions.SetTotalLine(iLevel, (Range)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]);
									}
								}
								if(Localizer.IsFrenchCanada)
								{
									((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
								}
								else
								{
									((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
								}
								// When FindAfter on "DIFF" gives "(,)", the cell gets the number
								// format but no formula.
								bool hasDiffArguments = GlobalFunctions.FindAfter(formula, "DIFF") != "(,)";
								if(hasDiffArguments)
								{
									((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula = LegacyReportsStaticFunctions.EPFormulaToExcelFormula(iRow, column, formula);
									bool isPercentDiff = formula.IndexOf("PDIFF") >= 0;
									if(isPercentDiff)
									{
										((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
									}
								}
							}
							else
							{
								double varControlAmt = 0;
								// A column name that parses as a number, such as "3", marks a
								// balance-type column; names that do not parse go to the TBLink
								// branch below.
								bool isBalanceType = double.TryParse(sColumnName, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out varControlAmt);
								if(isBalanceType)
								{
									if(bShowLine)
									{
										if(iLevel < 3)
										{
											((dynamic)LegacyReportsGlobalVariables.oxlAPP.Rows[iRow, Type.Missing]).Select();
										}
									}
									bool isWpRefColumn = columnType == DbColumnType.WpRefColumnType;
									if(isWpRefColumn)
									{
										((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "@";
									}
									// The bare name is saved before sColumnName gets the Abbrev[...]
									// wrapping, because TBMatrix needs the plain number. For
									// example, "3" becomes Abbrev + "[3]", while TBMatrix still
									// gets 3.
									balanceTypeName = sColumnName;
									sColumnName = ((CellInfo)HeaderCollection[j - 1]).Abbrev + "[" + sColumnName + "]";
									// Without the matrix dictionary every balance-type cell is
									// computed as 0.
									if(g_oMatrixSheet4Dictionary == null)
									{
										result = 0;
									}
									else
									{
										result = TBMatrix(iRow, column, GaldalinConvert.ToInt32(balanceTypeName));
									}
									if(!isWpRefColumn)
									{
										double controlAmt = 0;
										string varWithdrawValue = ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula.ToString();
										string varDisplayValue = ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Text.ToString().Trim();
										string varControlValue = result.ToString("N");
										// The cell is kept only when its formula is non-empty and
										// either not numeric or equal to result, and its shown
										// text equals result.ToString("N"). For example, formula
										// "1500", result 1500 and text "1,500.00" leave the cell
										// alone. An empty formula, or text "1,499.00", causes a
										// rewrite.
										bool needsRewrite = !(!string.IsNullOrEmpty(varWithdrawValue) && (!double.TryParse(varWithdrawValue, NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out controlAmt) || controlAmt == result)) || varDisplayValue != varControlValue;
										if(needsRewrite)
										{
											if(Localizer.IsFrenchCanada)
											{
												((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
											}
											else
											{
												((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
											}
											((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula = result;
											((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).HorizontalAlignment = Constants.xlRight;
										}
									}
									else
									{
										// WpRef cells hold "=" plus the invariant-culture result
										// only at level 3, written just when it differs, and are
										// emptied at every other level.
										if(iLevel == 3)
										{
											if(Convert.ToString(((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula) != "=" + result.ToString(CultureInfo.InvariantCulture))
											{
												((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula = "=" + result.ToString(CultureInfo.InvariantCulture);
												((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).HorizontalAlignment = Constants.xlRight;
											}
										}
										else
										{
											((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula = string.Empty;
										}
									}
								}
								else
								{
									ITBLink tblinkInstance;
									// The context is disposed once the value has been read, and
									// the TBLink type comes straight from iLevel. The column name
									// maps to the period mapping ID, and the decimal value is
									// converted to double for the return.
									using(IContext context = Context.Instance)
									{
										tblinkInstance = TBLinkFactory.CreateTBLink((TBLinkType)iLevel, context.GetBinder((BinderGuid)LegacyReportsGlobalVariables.binderGuid));
										tblinkInstance.TrialBalanceName = LegacyReportsGlobalVariables.TrialBalanceName;
										tblinkInstance.GroupingListIntID = GroupingID;
										tblinkInstance.BalanceTypePeriodMappingIntID = TBLinkFactory.GetBalanceTypePeriodMappingIntID(sColumnName);
										tblinkInstance.Target = targetListData;
										result = (double)(decimal)tblinkInstance.Value;
									}
									// TBLink cells are centred, unlike matrix values, which are
									// right-aligned.
									if(Localizer.IsFrenchCanada)
									{
										((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
									}
									else
									{
										((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).NumberFormat = "#,##0.00_);[Red](#,##0.00)";
									}
									((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).Formula = GaldalinConvert.ToDouble("=") + result;
									((dynamic)LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, column]).HorizontalAlignment = Constants.xlCenter;
								}
							}
						}
					}
				}
			}
			// result is overwritten by each balance-type or TBLink column, so only the last such
			// column's amount is returned.
			return result;
		}
	}
}
