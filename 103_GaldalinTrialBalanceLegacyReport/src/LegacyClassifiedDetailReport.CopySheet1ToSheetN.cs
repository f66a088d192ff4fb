/*
 * Builds parts of a classified detail report in Excel through the shared application object in
 * LegacyReportsGlobalVariables.oxlAPP. CopySheet1ToSheetN reads the titles on row 10 of a target
 * sheet and copies the matching sheet 1 column into each titled column. It then pastes sheet 1's
 * two leftmost report columns at row 14 of that sheet. ProcessProperty reapplies hiding and
 * journal-entry detail settings read from workbook custom properties, then restores the user's
 * cell and freeze panes.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Advices;
using PostSharp.Aspects.Dependencies;
using PostSharp.Extensibility;
using System;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Office;
using System.Data;
namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		private void CopySheet1ToSheetN(int iTHSheet)
		{
			try
			{
				using (new FunctionTimer((Func<string>)null))
				{
					// The flag defaults to false when the workbook has no such property.
					bool bCPORYTD = InteropCDPHelper.GetCdpAsBool(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bCPORYTD", false);
					const int iStatementHeaderRow = 14;
					LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet].Activate();
					// The end column is measured while sheetN is active, and sheet 1 is made
					// active again before the loop.
					var xColEnd = (int) LegacyReportsStaticFunctions.EndOfCol();
					LegacyReportsGlobalVariables.oxlAPP.Sheets[1].Activate();
					// Guarantees at least three columns are scanned, e.g. Sheet1Left 2 with an end
					// of 1 becomes 4, scanning columns 2 to 4.
					if (xColEnd <= Sheet1Left)
					{
						xColEnd = Sheet1Left + 2;
					}
					// 2) find all columns with a title on row 10, up to the first empty one
					for (int ix = Sheet1Left; ix <= xColEnd; ix++)
					{
						string sSheetTitle = Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[iTHSheet].Cells[10, ix].Value);
						if (!string.IsNullOrEmpty(sSheetTitle))
						{
							if (bCPORYTD)
							{
								double vDoubleout;
								// With the flag set, numeric titles take this branch and copy only
								// when Conversion.Val is above zero, so a title like "0" is
								// skipped while the loop continues.
								if (double.TryParse(sSheetTitle, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture.NumberFormat, out vDoubleout))
								{
									if (Conversion.Val(sSheetTitle) > 0)
									{
										// Column 1 is filled with this title's data first, so the
										// copy below takes the freshly loaded values.
										CopyCPDataIntoCol1(sSheetTitle);
										LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, 1, ix, Sheet1Top, iStatementHeaderRow, false, Sheet1Bottom);
									}
								}
								else
								{
									// Non-numeric titles are looked up by name in sheet 1.
									int iTitleColumnInSheet1 = FindColumnInSheet1(1, sSheetTitle);
									LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, iTitleColumnInSheet1, ix, Sheet1Top, iStatementHeaderRow, false, Sheet1Bottom);
								}
							}
							else
							{
								int iTitleColumnInSheet1 = FindColumnInSheet1(1, sSheetTitle);
								LegacyReportsStaticFunctions.CopyFormColumn(iTHSheet, iTitleColumnInSheet1, ix, Sheet1Top, iStatementHeaderRow, false, Sheet1Bottom);
							}
						}
						else
						{
							// The first empty title ends the scan, even before xColEnd.
							break;
						}
					}
					// 3) copy data in sheet 1 to sheetN
					LegacyReportsGlobalVariables.oxlAPP.Range[LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Top, Sheet1Left], LegacyReportsGlobalVariables.oxlAPP.Cells[Sheet1Bottom + 1, Sheet1Left + 1]].Select();
					LegacyReportsGlobalVariables.oxlAPP.Selection.Copy();
					// 4) activate the new sheet, paste at the statement header row
					LegacyReportsGlobalVariables.oxlAPP.Worksheets[iTHSheet].Activate();
					// The block lands one column right of Sheet1Left, starting at the statement
					// header row.
					LegacyReportsGlobalVariables.oxlAPP.Cells[iStatementHeaderRow, Sheet1Left + 1].Select();
					LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Paste();
				}
			}
			catch (Exception ex)
			{
				// The exception goes to the aspect's handler, then is rethrown with its stack
				// intact.
				PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.CopySheet1ToSheetNAspect.OnException(new MethodExecutionArgs(null, null) {Exception = ex});
				throw;
			}
		}
		
		private void ProcessProperty(bool bInitHideAccounts, bool bInitShowJE)
		{
			try
			{
				try
				{
					int iColumn = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Selection.Column);
					int iRow = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Selection.Row);
					LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
					PerformHideLS(InteropCDPHelper.GetCdpAsBool(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyGroups"), InteropCDPHelper.GetCdpAsBool(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyAccounts"));
					if (bInitShowJE)
					{
						bool bHideEmptyAccounts = InteropCDPHelper.GetCdpAsBool(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bHideEmptyAccounts");
						// ShowJEDetail with 4 takes the property value when IsPropertyOrCreate or
						// bRefresh holds, otherwise the caller's bInitHideAccounts.
						if (IsPropertyOrCreate)
						{
							LegacyReportsStaticFunctions.ShowJEDetail(4, bHideEmptyAccounts, bRefresh);
						}
						else
						{
							if (bRefresh)
							{
								LegacyReportsStaticFunctions.ShowJEDetail(4, bHideEmptyAccounts, bRefresh);
							}
							else
							{
								LegacyReportsStaticFunctions.ShowJEDetail(4, bInitHideAccounts, bRefresh);
							}
						}
					}
					else
					{
						// Both calls, with 2 and 5, share the same bShowJEDetails value.
						bool bShowJEDetails = InteropCDPHelper.GetCdpAsBool(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "bShowJEDetails");
						LegacyReportsStaticFunctions.ShowJEDetail(2, bShowJEDetails, bRefresh);
						LegacyReportsStaticFunctions.ShowJEDetail(5, bShowJEDetails, bRefresh);
					}
					LegacyReportsGlobalVariables.oxlAPP.Cells[iRow, iColumn].Select();
					LegacyReportsStaticFunctions.FreezePanes(LegacyReportsGlobalVariables.oxlAPP.ActiveSheet.Index);
				}
				catch (Exception ex)
				{
					// Errors are traced and shown, then swallowed, so the outer handler only sees
					// failures raised while reporting.
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
			}
			catch (Exception ex)
			{
				PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.ProcessPropertyAspect.OnException(new MethodExecutionArgs(null, null) {Exception = ex});
				throw;
			}
		}
	}
}
