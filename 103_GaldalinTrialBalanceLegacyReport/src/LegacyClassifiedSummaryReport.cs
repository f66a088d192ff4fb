/*
 * Builds a lead-sheet detail workbook in Excel, grouped by a chosen grouping, and stores options
 * for how lead sheets are shown. CreateLSDetailbyGroups binds the Excel application to a shared
 * global and configures the database connection through shared global variables. It then loads
 * trial-balance values and, unless an existing workbook is used, opens a new workbook from a
 * template. Finally it names the sheets for the sheet type, processes the trial balance for the
 * given groups and hides the first three sheets. SetLeadSheetProperty only copies four flags onto
 * the instance.
 */
using System;
using System.Collections.Specialized;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Interfaces;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSummaryReport : LegacyReport
	{
		/// <summary>
		/// Set from iGrouping before ProcessTB runs.
		/// </summary>
		private int GroupingID;
		/// <summary>
		/// Set from iType at the start of CreateLSDetailbyGroups.
		/// </summary>
		private int iWPType;
		private int iColumnViewID;
		private string mApppath;
		private IProgressBar _progressBar;
		private OrderedDictionary rowAdded;
		private int Sheet1Left;
		private int Sheet1Right;
		private int Sheet1Top;
		private int Sheet1Bottom;
		private int iNumberOfColumns;
		private bool bShowJEDetail;
		private bool bPropertyOrCreate;
		private bool bIncludeAll;
		private bool bHideEmptyGroup;
		private bool bZeroAccounts;
		private bool bPrintBlackWhite;
		private bool bShowWPRef;
		private string g_szCPBDateByBinderGuid;
		private string g_szCPEDateByBinderGuid;
		private TBSearchResultDictionary g_oColumnsRS;
		private TBSearchResultDictionary g_oWPRefRS;
		private TBSearchResultDictionary g_oColumnLinksRS;
		private TBSearchResultDictionary g_oColumnLinks_ViewRS;
		private TBSearchController g_GlobalTBSearch;
		private string mTbType;
		private bool mBeginColHidden;
		private bool mIsConsolidateTB;
		private bool mIsWriteUpTB;
		private int g_lPivotWidth;
		private int g_lPivotHeight;
		private OrderedDictionary g_oMatrixSheet4Dictionary;
		private string m_sDateFormat;
		private bool g_bHideEmptyGroups;
		private Scripting.Dictionary g_oDicSheet4;

		public object CreateLSDetailbyGroups(Application myApp, string myWorkbookName, int iType, int iGrouping, OrderedDictionary grpCollection, bool bLSProperty)
		{
			using (new FunctionTimer(myWorkbookName, (Func<string>)null))
			{
				try
				{
					string sTemplatePath = string.Empty;
					LegacyReportsGlobalVariables.oxlAPP = myApp;
					this.iWPType = iType;
					// Screen updates are turned off before any sheet is built, so the sheet work
					// below is not redrawn step by step.
					LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
					AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
					this.setTbValues();
					// When bLSProperty is true, no template workbook is added, so the later sheet
					// naming and processing act on whichever workbook is already active.
					if (!bLSProperty)
					{
						sTemplatePath = this.mApppath + "\\aotick.xlt";
						LegacyReportsGlobalVariables.oxlAPP.Workbooks.Add(sTemplatePath);
						GlobalFunctions.CallDoEvents();
					}
					this.GroupingID = iGrouping;
					LegacyReportsStaticFunctions.SetTBSheetsName((SheetType)iType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
					this.ProcessTB(4, 4, iType, bLSProperty, grpCollection);
					// Excel sheet indexes start at 1, so these are the first three sheets of the
					// active workbook.
					Worksheet worksheet = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1];
					worksheet.Visible = XlSheetVisibility.xlSheetHidden;
					Worksheet worksheet2 = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2];
					worksheet2.Visible = XlSheetVisibility.xlSheetHidden;
					Worksheet worksheet3 = (Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3];
					worksheet3.Visible = XlSheetVisibility.xlSheetHidden;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					// Only exceptions whose Source equals this method's name are shown to the
					// user, after which null is returned. Any other exception is traced and
					// rethrown.
					bool isOtherSource = ex.Source != "CreateLSDetailbyGroups";
					if (!isOtherSource)
					{
						AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
					}
					else
					{
						throw;
					}
				}
			}
			// Returns null on success and on a handled error alike.
			return null;
		}

		public object SetLeadSheetProperty(bool bMyIncludeAll, bool bMyHideEmptyGroup, bool bMyZeroAccounts, bool bMyPrintBlackWhite)
		{
			// An exception here is only traced, not shown or rethrown, and the method always
			// returns null.
			try
			{
				this.bIncludeAll = bMyIncludeAll;
				this.bHideEmptyGroup = bMyHideEmptyGroup;
				this.bZeroAccounts = bMyZeroAccounts;
				this.bPrintBlackWhite = bMyPrintBlackWhite;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return null;
		}
	}
}
