/*
 * Builds a lead sheet detail workbook in Excel, grouped by a chosen grouping, and stores display
 * options for this report instance. CreateLSDetailbyGroups puts the Excel application into shared
 * report globals and turns off screen updating. It then configures the database link from the
 * shared binder and trial balance ids and sets TB values. Unless bLSProperty is set, it opens a
 * new workbook from a template. Last, it names the sheets, runs ProcessTB on the active workbook
 * and hides its first three sheets. SetLeadSheetProperty only copies four option flags into
 * fields.
 */
using System;
using System.Collections.Generic;




using System.Collections.Specialized;
using Microsoft.Office.Interop.Excel;
using Excel = Microsoft.Office.Interop.Excel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.NullObjects;

using Galdalin.Common.UpgradeHelpers.MARSHALL;
using Galdalin.Common.UpgradeHelpers.VB6;
using UpgradeHelpers.VB6;

using Galdalin.CommonLibrary.Enums;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.Messaging;
using Galdalin.CommonLibrary.Messaging.Aspects;
using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Stores;
using Galdalin.CommonLibrary.Stores.Providers;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Facade.Configuration;
using Galdalin.TrialBalance.BL.Facade.Excel.ReportProperties;
using Galdalin.TrialBalance.BL.Facade.Excel.WorkbookProperties;
using Galdalin.TrialBalance.BL.Facade.Interfaces;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.Contracts;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Core.Extensions;
using Galdalin.TrialBalance.Infrastructure.DomainModel;
using Galdalin.TrialBalance.Infrastructure.ViewModels;
using Galdalin.TrialBalance.LegacyReports.Extensions;
using Galdalin.TrialBalance.LegacyReports.Interfaces;
using Galdalin.TrialBalance.LegacyReports.ReportSteps;
using Galdalin.TrialBalance.LegacyReports.ReportSteps.Excel.Components.SignificantAccounts.RollForward;
using Galdalin.TrialBalance.LegacyReports.ReportSteps.LeadSheets;
using Galdalin.TrialBalance.LegacyReports.ReportSteps.UnclassifiedGrouping;
using Galdalin.TrialBalance.LegacyReports.ReportSteps.XBRLMapping;
using PostSharp.Aspects;


namespace Galdalin.TrialBalance.LegacyReports
{
	public partial class LegacyUnclassifiedSummaryReport : LegacyReport
	{
		
		/// <summary>
		/// Set from the iGrouping argument of CreateLSDetailbyGroups before ProcessTB runs.
		/// </summary>
		private int GroupingID;
		private int iWPType;
		private int iColumnViewID;
		/// <summary>
		/// Folder that CreateLSDetailbyGroups joins to the template file name with a backslash.
		/// </summary>
		private string mApppath;
		private int Sheet1Left;
		private int Sheet1Right;
		private int Sheet1Top;
		private int Sheet1Bottom;
		private int iNumberOfColumns;
		private bool bShowJEDetail;
		private bool bHideEmptyAccounts;
		private bool bPropertyOrCreate;
		private bool bRefresh;
		/// <summary>
		/// This flag and the next three are written only by SetLeadSheetProperty here.
		/// </summary>
		private bool bIncludeAll;
		private bool bHideEmptyGroup;
		private bool bZeroAccounts;
		private bool bPrintBlackWhite;
		private bool bShowWPRef;
		private string g_szCPBDateByBinderGuid;
		private string g_szCPEDateByBinderGuid;
		private TBSearchResultDictionary g_oColumnsRS;
		private TBSearchResultDictionary g_oGroupingRS;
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
		private int g_lSheet1CurrentRow;
		private int g_Sheet4CurrentRow;
		private Scripting.Dictionary g_oMatrixSheet1Dictionary;
		private OrderedDictionary g_oMatrixSheet4Dictionary;
		private string m_sDateFormat;
		private string g_sFirstLevelIndexList;

		public object CreateLSDetailbyGroups(Excel.Application myApp, string myWorkbookName, string sdbPath, int iType, int iGrouping, OrderedDictionary grpCollection, bool bLSProperty)
		{
			string Results;
			try
			{
				using (new FunctionTimer(myWorkbookName))
				{
					try
					{
						// Results is reused only to hold the template path; the method itself
						// returns null.
						Results = string.Empty;
						LegacyReportsGlobalVariables.oxlAPP = myApp;
						iWPType = iType;
						LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
		
						// The int id and connection object are passed by ref, so the shared
						// globals may be replaced by this call.
						AoDB.Configure((BinderGuid)LegacyReportsGlobalVariables.binderGuid, (WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref LegacyReportsGlobalVariables.gConnectionObject);
		
						setTbValues();
						// When bLSProperty is true, no workbook is added and the current active
						// workbook is worked on instead.
						if (!bLSProperty)
						{
							Results = mApppath + "\\aotick.xlt";
							LegacyReportsGlobalVariables.oxlAPP.Workbooks.Add(Results);
							// Lets Excel handle pending messages so the new workbook is active
							// before its sheets are named.
							GlobalFunctions.CallDoEvents();
						}

						GroupingID = iGrouping;
		
						// iType is cast straight to SheetType, so it must hold a value that enum
						// defines.
						LegacyReportsStaticFunctions.SetTBSheetsName((Galdalin.TrialBalance.Infrastructure.Enums.SheetType)iType, LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook);
        
						ProcessTB(4, 4, iType, bLSProperty, grpCollection);
						((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[1]).Visible = Excel.XlSheetVisibility.xlSheetHidden;
						((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[2]).Visible = Excel.XlSheetVisibility.xlSheetHidden;
						((Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[3]).Visible = Excel.XlSheetVisibility.xlSheetHidden;
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
						// CLR exceptions normally carry the assembly name as Source. So only
						// exceptions whose Source was set to this method's name get a message box,
						// and the method then returns null. All others are rethrown to the outer
						// handler.
						if (ex.Source != "CreateLSDetailbyGroups")
						{
							throw;
						}
						AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				// Passes the exception to the aspect's OnException with no instance or arguments,
				// then rethrows so callers still see the failure.
				PostSharp.ImplementationDetails_c1efbdb9.AspectRegistry.a336.OnException(new MethodExecutionArgs((object) null, (Arguments) null)
				{
					Exception = ex
				});
				throw;
			}
		}
						
		public object SetLeadSheetProperty(bool bMyIncludeAll, bool bMyHideEmptyGroup, bool bMyZeroAccounts, bool bMyPrintBlackWhite)
		{
			try
			{
				try
				{
					// Plain assignments; the inner catch only traces anything thrown and does not
					// rethrow.
					bIncludeAll = bMyIncludeAll;
					bHideEmptyGroup = bMyHideEmptyGroup;
					bZeroAccounts = bMyZeroAccounts;
					bPrintBlackWhite = bMyPrintBlackWhite;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
			catch (Exception ex)
			{
				PostSharp.ImplementationDetails_c1efbdb9.AspectRegistry.a337.OnException(new MethodExecutionArgs((object) null, (Arguments) null)
				{
					Exception = ex
				});
				throw;
			}
			// Always returns null; the method's effect is only the stored flags.
			return null;
		}
	}
}
