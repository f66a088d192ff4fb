/*
 * Builds a classified detail report by groups in Excel. CreateLSDetailbyGroups stores the Excel
 * application in shared global state and configures the database connection. It can open a new
 * workbook from a template, names the sheets for the sheet type, runs ProcessTB, and then hides
 * the first three sheets. GetGroupingListId and GetSelectedGroups read the grouping id and the
 * groups from a pivot table when one exists, and otherwise from a cell or the database.
 * ProtectWBSheet relies on oxlAPP already being set, closes the progress bar and leaves the active
 * workbook protected.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections.Specialized;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedDetailReport : LegacyReport
	{
		/// <summary>
		/// Returns -1 when the fallback cell is empty or the grouping-list helper returns true, and
		/// otherwise returns the id that was read.
		/// </summary>
		private int GetGroupingListId(_Application excelApp)
		{
			using (new FunctionTimer(this, excelApp))
			{
				try
				{
					#region Code
					int lClassGroupId;
					if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
					{
						// Takes the first item of the pivot's UID field as the grouping id.
						lClassGroupId = GaldalinConvert.ToInt32(((Worksheet)excelApp.ActiveWorkbook.Worksheets[1]).PivotTables("PivotTable1").PivotFields("UID").PivotItems(1).Value);
					}
					else
					{
						// The fallback reads cell E8 (row 8, column 5) of the first sheet.
						var selectedValue = ((Worksheet)excelApp.Sheets[1]).Cells[8, 5].Value2;
						// Text that is not numeric makes Convert.ToInt32 throw; the catch below
						// logs it, shows it and rethrows.
						lClassGroupId = (selectedValue == null) ? -1 : Convert.ToInt32(selectedValue.ToString());
					}
					if (Helpers.GroupingListHelper.WarnUserIfGroupingListIdNotExist(LegacyReportsGlobalVariables.gConnectionObject2, lClassGroupId))
					{
						return -1;
					}
					return lClassGroupId;
				#endregion
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
					throw;
				}
			}
		}

		private OrderedDictionary GetSelectedGroups(OrderedDictionary groups)
		{
			using (new FunctionTimer(this, groups))
			{
				try
				{
					#region Code
					// When IsPropertyOrCreate is set, the caller's collection is returned
					// unchanged.
					if (IsPropertyOrCreate)
					{
						return groups;
					}
					if (LegacyReportsStaticFunctions.IsPivotTableExist("PivotTable1"))
					{
						return LegacyReportsStaticFunctions.GetLSGroupCollection();
					}
					else
					{
						// Reads GroupingID, which CreateLSDetailbyGroups assigns before calling
						// ProcessTB.
						return LegacyReportsStaticFunctions.GetSelectedGroups(LegacyReportsGlobalVariables.gConnectionObject2, LegacyReportsGlobalVariables.gTrialBalanceIntID2, GroupingID);
					}
				#endregion
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
					throw;
				}
			}
		}

		public void ProtectWBSheet()
		{
			using (new FunctionTimer(this))
			{
				try
				{
					#region Code
					_progressBar.UpdateBar(98);
					_progressBar.UnloadBar();
					// Unprotecting before protecting leaves the workbook protected whether or not
					// it was protected before.
					LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Unprotect("NoSystem");
					LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.Protect("NoSystem");
					LegacyReportsStaticFunctions.ReportLogFooter();
					LegacyReportsStaticFunctions.ReportLogFooter();
				#endregion
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
					throw;
				}
			}
		}

		public void CreateLSDetailbyGroups(Application myApp, string myWorkbookName, string sdbPath, int iType,
			int iGrouping, OrderedDictionary grpCollection, bool bLSProperty)
		{
			using (new FunctionTimer(this, myWorkbookName, myApp, iType, sdbPath,
				iGrouping, grpCollection, bLSProperty))
			{
				string strLibBook = string.Empty;
				try
				{
					#region Code
					LegacyReportsGlobalVariables.oxlAPP = myApp;
					LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;

					AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
					setTbValues();
					// Without bLSProperty, a new workbook built from the template in mApppath
					// becomes active; with it, the workbook that is already active is used.
					if (!bLSProperty)
					{
						strLibBook = mApppath + "\\" + "aotick.xlt";
						LegacyReportsGlobalVariables.oxlAPP.Workbooks.Add(strLibBook);
						GlobalFunctions.CallDoEvents();
					}

					// GroupingID must be set before ProcessTB so that group lookups use this
					// grouping.
					GroupingID = iGrouping;
					LegacyReportsStaticFunctions.SetTBSheetsName((SheetType)iType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
					// After processing, sheets 1 to 3 are hidden.
					ProcessTB(4, 4, iType, grpCollection);


					((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
					((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
					((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = Microsoft.Office.Interop.Excel.XlSheetVisibility.xlSheetHidden;
				#endregion
				}
				catch (Exception ex)
				{
					// Unlike the helper methods, this handler does not rethrow, so the caller
					// continues after the error is shown.
					GaldalinTrace.WriteException(ex);
					AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
				}
			}
		}
	}
}
