/*
 * Formats a span of worksheet columns in the shared Excel application, using each column's header
 * text in row 10 to choose its number format, alignment and width. A header that parses as a
 * positive number is used as a key in a search through g_GlobalTBSearch over g_oColumnsRS. The
 * Type of the result then picks text, right-aligned amounts, percentage or capped-width
 * formatting. Each column runs in its own try block, so a failure is traced and the loop moves on.
 * Row 12 is then given the date format, centring and bold, and the method returns null.
 */
using System;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Common.UpgradeHelpers.VB6;
using Galdalin.Common.UpgradeHelpers.VB6.DB;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Microsoft.Office.Interop.Excel;
using System.Data;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using PostSharp.Serialization;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
		private object FormatColumn(int iColStart, int iColEnd, int iType)
        {
            object functionReturnValue = null;
			int s = 0;
			int iTemp = 0;
            string sCol = null;
            string sColumnName = null;
            double dTempColumnWidth = 0;
            string sType = null;
			try {
				
				sCol = string.Empty;
				sColumnName = string.Empty;

				// The bounds are inclusive, so iColStart 4 and iColEnd 6 formats columns 4, 5 and
				// 6. If iColStart is greater than iColEnd, no column is touched, but row 12 is
				// still formatted.
				for(s = iColStart; s <= iColEnd; s++) {
					try {
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).Select();
						sColumnName = Convert.ToString(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[10, s]).Value);
						// Builds a whole-column reference by putting the letter from NumToXlLetter
						// on both sides of a colon.
						sCol = LegacyReportsStaticFunctions.NumToXlLetter(s) + ":" + LegacyReportsStaticFunctions.NumToXlLetter(s);
						((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[sCol, Type.Missing]).Select();
						
						// A "HIDDEN" column skips auto-fit and the amount format, but its header
						// still goes through the name checks below.
						if (sColumnName != "HIDDEN") {
							Range oTemp1 =((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[sCol, Type.Missing]);
							if (sColumnName != "Description") {
								// Every other column first gets this red-parentheses amount
								// format, which later branches may replace with text or other
								// formats.
								oTemp1.NumberFormat = "#,##0.00_);[Red](#,##0.00)";
							}
							oTemp1.AutoFit();
							
							// Widths are clamped only when AutoFit has produced more than 15. For
							// example, an auto-fit width of 22 under the header "UQ-Sales" becomes
							// 7, under another non-blank header it becomes 15, and under a blank
							// header it becomes 4.
							if (GaldalinConvert.ToDouble(oTemp1.ColumnWidth) > 15) {
								if (!string.IsNullOrWhiteSpace(sColumnName)) {
									if (Microsoft.VisualBasic.Strings.Left(sColumnName, 3) == "UQ-") {
										oTemp1.ColumnWidth = 7;
									} else {
										oTemp1.ColumnWidth = 15;
									}
								} else {
									oTemp1.ColumnWidth = 4;
								}
							}
						}
						
						// This check runs for hidden columns too, so an "Account" column is always
						// made text and 15 wide.
						if (sColumnName == "Account") {
							((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).NumberFormat = "@";
							((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).ColumnWidth = 15;
						} else if (sColumnName == "Description") {
							((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).HorizontalAlignment = Constants.xlLeft;
						} else {
							dTempColumnWidth = 0;
							// The header is parsed with the current culture. A header of "42"
							// becomes 42, and that value is then used as the PrimaryKey in the
							// search.
							if (Double.TryParse(sColumnName, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out dTempColumnWidth)) {
								if (dTempColumnWidth > 0) {
									sType = "Columns";
									var oTBSearchResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sType, "PrimaryKey", Convert.ToInt32(dTempColumnWidth), LegacyReportsGlobalVariables.gTrialBalanceIntID2, LegacyReportsGlobalVariables.gConnectionObject2);
									if (oTBSearchResult != null) {
										if (oTBSearchResult.Type == 5) {
											((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).NumberFormat = "@";
										} else if (oTBSearchResult.Type == 1 || oTBSearchResult.Type == 2 || oTBSearchResult.Type == 3 || oTBSearchResult.Type == 6) {
											// Right-alignment covers only the data cells from row
											// 12 down to _sheet1Bottom, leaving the header rows as
											// they are.
											LegacyReportsGlobalVariables.oxlAPP.Range[(Range) LegacyReportsGlobalVariables.oxlAPP.Cells[12, s], (Range) LegacyReportsGlobalVariables.oxlAPP.Cells[_sheet1Bottom, s]].Select();
											((dynamic) LegacyReportsGlobalVariables.oxlAPP.Selection).HorizontalAlignment = Constants.xlRight;
											
											if (oTBSearchResult.Type == 3) {
												// Under French-Canada, zeros show as 0.00. Otherwise
												// the zero section shows a blank.
												if (Localizer.IsFrenchCanada) {
													((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
												} else {
													((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).NumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(* \"\"??_);@";
												}
											}
										} else {
											iTemp = 0;
											// For the remaining types, the code checks whether the
											// header one column to the left, or failing that two
											// columns to the left, contains "ID".
											sType = Convert.ToString(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[10, s - 1]).Value);
											iTemp = sType != null ? sType.IndexOf("ID") : -1;
											
											if (iTemp < 0) {
												sType = Convert.ToString(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Cells[10, s - 2]).Value);
												iTemp = sType != null ? sType.IndexOf("ID") : -1;
											}
											
											// A column next to an "ID" column is narrowed to at
											// most 12.
											if (iTemp >= 0) {
												if (GaldalinConvert.ToDouble(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).ColumnWidth) > 12) {
													((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).ColumnWidth = 12;
												}
											} else if (oTBSearchResult.Type == 4) {
												// A formula containing "PDIFF" marks a percentage
												// column.
												if (!(oTBSearchResult.Formula.IndexOf("PDIFF") < 0)) {
													((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).NumberFormat = "_(* #,##0.00%_);[Red]_(* (#,##0.00%);_(0.00%_);@";
												}
											} else if (oTBSearchResult.Type == 5) {
												if (GaldalinConvert.ToDouble(((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).ColumnWidth) > 12) {
													((dynamic) LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).ColumnWidth = 12;
												}
											}
										}
									}
								}
							} else {
                                // A non-numeric header containing "ID" hides its column by setting
                                // the width to 0.
                                if (sColumnName != null && !(sColumnName.IndexOf("ID") < 0))
                                {
                                    ((dynamic)LegacyReportsGlobalVariables.oxlAPP.Columns[s, Type.Missing]).ColumnWidth = 0;
                                }
                            }
						}
					} catch (Exception exc) {
						// An error only abandons the current column, and the loop continues with
						// the next one.
						GaldalinTrace.WriteException(exc);
					}
				}
				
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).NumberFormat = _sDateFormat;
				((dynamic) LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).HorizontalAlignment = XlHAlign.xlHAlignCenter;
				((Range) LegacyReportsGlobalVariables.oxlAPP.Rows[12, Type.Missing]).Font.SetBoldSafely(true);
			} catch (Exception exc) {
				GaldalinTrace.WriteException(exc);
				
			}
			
			return functionReturnValue;
		}
	}
}
