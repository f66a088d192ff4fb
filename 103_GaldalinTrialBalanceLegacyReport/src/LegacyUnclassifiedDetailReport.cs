/*
 * Holds the working state of a legacy report: grouping and view identifiers, sheet bounds and row
 * cursors, display flags, cached search results, date strings and two sheet matrices. A progress
 * bar field starts empty and is filled lazily through a factory. After that, the same instance is
 * reused on later calls.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using Microsoft.Office.Interop.Excel;

using Scripting;


using Galdalin.TrialBalance.Infrastructure.Logger.PostsharpAttributes;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
	{
		
		//Constants used in this file
		const int con_SHEET1ACCOUNTNOTFOUND = 1;
		
		private int GroupingID;
		private int iWPType;
		private int iColumnViewID;

		//The path to the application
		private readonly string mApppath;

        private Galdalin.TrialBalance.Infrastructure.Interfaces.IProgressBar _progressBar;
        
        private int _sheet1Left;
        private int _sheet1Right;
        private int _sheet1Top;
        private int _sheet1Bottom;
        private int _iNumberOfColumns;
        private bool _bShowJEDetail;
        private bool _bHideEmptyAccounts;
        private bool _bPropertyOrCreate = false;
        private readonly bool _bRefresh = false;

        private Scripting.Dictionary g_oDicColumnType;

        private bool bIncludeAll;
        private bool bHideEmptyGroup;
        private bool bZeroAccounts;
        private bool bPrintBlackWhite;
        private bool bShowWPRef;

        private string g_szCPBDateByBinderGuid;
        private string g_szCPEDateByBinderGuid;

        /// <summary>
        /// Search result sets kept on the instance, so once loaded each one stays reachable from
        /// any method of this class without another search.
        /// </summary>
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oColumnsRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oGroupingRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oAccountDetailRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oWPRef_TextRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oWPRefRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oWPRef_ViewRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oColumnLinksRS;
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oColumnLinks_ViewRS;


        private readonly Galdalin.TrialBalance.DAL.TBSearchController g_GlobalTBSearch;
        private string mTbType;
        private bool mBeginColHidden;
        private bool mIsConsolidateTB;
        private bool mIsWriteUpTB;

        private string mCON_RegionalNumberFormat;

        private string g_sFirstLevelIndexList;

        private string g_sBalanceTypePeriodMappingIntIDList;
        private double g_dProcessTBLinkRowMicroTimer;
        private string g_sTBName;
        private int g_lPivotHeight;
        private int g_lPivotWidth;


        private int g_lSheet1CurrentRow;
        private int g_Sheet4CurrentRow;

        private Scripting.Dictionary g_oMatrixSheet1Dictionary;
        /// <summary>
        /// Keeps its entries in insertion order and allows lookup both by key and by numeric
        /// position.
        /// </summary>
        private System.Collections.Specialized.OrderedDictionary g_oMatrixSheet4Dictionary;

        public Workbook CreateWB()
		{
			return null;
		}
		

		/// <summary>
		/// Calls the factory only while the field is null, so repeated calls return the same
		/// progress bar. If the factory gives back null, the next call tries again.
		/// </summary>
		private void CreateProBarIfNotExist()
		{
			if (_progressBar == null)
			{
				_progressBar = ProgressBarFactory();
			}
		}
		private readonly string _sDateFormat = null;
    }
}
