using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using System;
using System.Collections.Specialized;

namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyClassifiedSubgroupReport : LegacyReport
	{
		private const string con_MODULE = "fensaTiaReportSubGroup";
		int GroupingID = 0;

        /// <summary>
        /// Drives the whole report on the shared Excel instance. Returns null on success; a
        /// failure is logged and rethrown.
        /// </summary>
        public object CreateLSDetailAll(Microsoft.Office.Interop.Excel.Application myApp, string myWorkbookName, int iType, bool bLSProperty, int iGrouping, OrderedDictionary grpCollection)
        {
            using (FunctionTimer ftDebug = new FunctionTimer(myWorkbookName, null))
            {
                try
                {
                    // Exceptions thrown while building are logged and rethrown to the caller.
                    string xltPath = String.Empty;
                    LegacyReportsGlobalVariables.oxlAPP = myApp;
                    iWPType = iType;
                    // Screen updating is switched off for the build and is not restored in
                    // this method, including on error.
                    LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
                    // Must come before setTbValues and ProcessTB, which rely on the configured
                    // trial balance ID and connection.
                    AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);

                    setTbValues();
                    //need to add /xItemN to FENSATIA/Excel/Templates/aotick.xlt if this function
                    //is used and the TB is classified - N = a,b,c or m.
                    xltPath = (string)(mApppath + "\\aotick.xlt");
                    // Adding the template makes it the active workbook, which the sheet checks
                    // below work on.
                    LegacyReportsGlobalVariables.oxlAPP.Workbooks.Add(xltPath);

                    GlobalFunctions.CallDoEvents();
                    // Set before ProcessTB so the chosen grouping is in place while subgroup
                    // detail is filled in.
                    this.GroupingID = iGrouping;

                    //32512 Check for required worksheets
                    LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                    // Casting iType to SheetType assumes the caller passes a value defined by
                    // that enum.
                    LegacyReportsStaticFunctions.SetTBSheetsName((SheetType)(iType), LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                    // The sheets are hidden only after ProcessTB, so the helper sheets can
                    // still be filled while visible. Sheets 1 to 3 must exist, or the error is
                    // logged and rethrown.
                    ProcessTB(4, 4, iType, bLSProperty, grpCollection);
                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = XlSheetVisibility.xlSheetHidden;
                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden;
                    ((Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = XlSheetVisibility.xlSheetHidden;

                    return null;
                }
                catch (Exception ex)
                {
                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }
        private int iColumnViewID = 0;
		System.Collections.Specialized.OrderedDictionary rowAdded;
        private string mApppath;

        private Galdalin.TrialBalance.Infrastructure.Interfaces.IProgressBar _progressBar;

		int Sheet1Left = 0;
		int Sheet1Right = 0;
		int Sheet1Top = 0;
		int Sheet1Bottom = 0;

		int iNumberOfColumns = 0;
		bool bShowJEDetail = false;
		bool bPropertyOrCreate = false;
		bool bRefresh = false;
		bool bIncludeAll = false;
		bool bHideEmptyGroup = false;
		bool bZeroAccounts = false;
		bool bPrintBlackWhite = false;
		bool bShowWPRef = false;
		int iWPType = 0;

		string g_szCPBDateByBinderGuid = "";
		string g_szCPEDateByBinderGuid = "";
		TBSearchResultDictionary g_oColumnsRS;
		TBSearchResultDictionary g_oAccountDetailRS;
		TBSearchResultDictionary g_oWPRefRS;
		TBSearchResultDictionary g_oColumnLinksRS;
		TBSearchResultDictionary g_oColumnLinks_ViewRS;
		TBSearchController g_GlobalTBSearch;
		string mTbType;

		private bool mBeginColHidden;
		private bool mIsConsolidateTB;
		private bool mIsWriteUpTB;
		private int g_lPivotWidth;
		private int g_lPivotHeight;
		OrderedDictionary g_oMatrixSheet4Dictionary;
		private string m_sDateFormat;
		private bool g_bHideEmptySubGroups = false;
		private Scripting.Dictionary g_oDicSheet4 = null;
	}
}
