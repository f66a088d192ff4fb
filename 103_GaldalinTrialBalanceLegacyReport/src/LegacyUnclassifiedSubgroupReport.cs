/*
 * Builds a trial-balance report in Excel from a workbook template and hands the grouping data to
 * the report processing. The shared Excel application, database configuration and this instance's
 * sheet type and grouping are set before the workbook is created. The new workbook is then
 * prepared and filled, and its first three sheets are hidden. The steps depend on order, because
 * each call after the template is added works on the application's active workbook.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Common.UpgradeHelpers.VB6;
using Microsoft.VisualBasic;
using String = System.String;
using Galdalin.CommonLibrary.Office;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Variant = System.Object;
namespace Galdalin.TrialBalance.LegacyReports
{
    [Log]
    public partial class LegacyUnclassifiedSubgroupReport : LegacyReport
    {
        /// <summary>
        /// Set from the caller's grouping argument before ProcessTB runs.
        /// </summary>
        int GroupingID;
        /// <summary>
        /// Holds the raw sheet type code; the same value is cast to SheetType when the sheets are
        /// named.
        /// </summary>
        int iWPType;
        int iColumnViewID;
        string mApppath;

        int Sheet1Left;
        int Sheet1Right;
        int Sheet1Top;
        int Sheet1Bottom;

        int iNumberOfColumns;

        bool bShowJEDetail;
        bool bHideEmptyAccounts;
        bool bPropertyOrCreate;
        bool bRefresh;
        bool bIncludeAll;
        bool bHideEmptyGroup;
        bool bZeroAccounts;
        bool bPrintBlackWhite;
        bool bShowWPRef;

        string g_szCPBDateByBinderGuid;
        string g_szCPEDateByBinderGuid;

        TBSearchResultDictionary g_oColumnsRS;
        TBSearchResultDictionary g_oGroupingRS;
        TBSearchResultDictionary g_oAccountDetailRS;
        TBSearchResultDictionary g_oWPRef_TextRS;
        TBSearchResultDictionary g_oWPRefRS;
        TBSearchResultDictionary g_oColumnLinksRS;
        TBSearchResultDictionary g_oColumnLinks_ViewRS;

        TBSearchController g_GlobalTBSearch;

        string mTbType;

        bool mBeginColHidden;
        bool mIsConsolidateTB;
        bool mIsWriteUpTB;

        string mCON_RegionalNumberFormat;

        int g_lPivotWidth;
        int g_lPivotHeight;

        int g_lSheet1CurrentRow;
        int g_Sheet4CurrentRow;
        Scripting.Dictionary g_oMatrixSheet1Dictionary;
        OrderedDictionary g_oMatrixSheet4Dictionary;

        string m_sDateFormat;
        
        string g_sFirstLevelIndexList;

        
        /// <summary>
        /// Returns null on every path, whether the build succeeds or an exception is caught, so the
        /// return value cannot show failure. The result is left in the Excel application's active
        /// workbook.
        /// </summary>
        public object CreateLSDetailAll(Microsoft.Office.Interop.Excel.Application myApp, string myWorkbookName, int iType, bool bLSProperty, int iGrouping, OrderedDictionary grpCollection)
        {
            string s;
            object r;
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer((Func<String>)(null)))
            {
                try
                {
                    s = String.Empty;

                    LegacyReportsGlobalVariables.oxlAPP = myApp;
                    iWPType = iType;
                    LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
                    // The trial balance ID and the connection are passed by ref, so Configure can
                    // fill these shared globals before any later step in this method.
                    AoDB.Configure(LegacyReportsGlobalVariables.binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
                    setTbValues();

                    // The template path is the application path plus a backslash and the template
                    // file name.
                    s = mApppath + "\\aotick.xlt";
                    // Adding a workbook from a template path creates a new workbook based on it,
                    // and that workbook becomes the ActiveWorkbook used by the calls below.
                    LegacyReportsGlobalVariables.oxlAPP.Workbooks.Add(s);
                    GlobalFunctions.CallDoEvents();

                    GroupingID = iGrouping;

                    // Must come after the workbook is added, since both calls act on
                    // ActiveWorkbook.
                    LegacyReportsStaticFunctions.CheckNeededSheets(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
                    LegacyReportsStaticFunctions.SetTBSheetsName((SheetType)iType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);

                    // The sheet type, the property flag and the grouping collection are passed
                    // through unchanged.
                    ProcessTB(4, 4, iType, bLSProperty, grpCollection);
                    
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = XlSheetVisibility.xlSheetHidden;
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = XlSheetVisibility.xlSheetHidden;
                    ((_Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = XlSheetVisibility.xlSheetHidden;
                }
                catch (Exception ex)
                {
                    // The exception is logged and shown to the user with this function's name, and
                    // it is not rethrown.
                    GaldalinTrace.WriteException(ex);
                    AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
                }
                r = null;
            }
            return r;
        }
    }
}
