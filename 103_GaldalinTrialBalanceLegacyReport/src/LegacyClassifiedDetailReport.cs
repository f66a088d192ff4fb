/*
 * Holds the option flags, lookup tables and sheet-layout state for a classified detail report, and
 * sets them up in the constructor. The constructor first gives the readonly options and string
 * fields their defaults. It then fills the date format and application path and creates a search
 * controller inside a try block. Any exception there is handed to an exception aspect and
 * rethrown, so construction fails instead of returning a partly set up report.
 */
using ADODB;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Threading;
using Galdalin.CommonLibrary.Logging;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.Connection;
using Galdalin.TrialBalance.DAL.DAO;
using Galdalin.TrialBalance.DataModel;
using Galdalin.TrialBalance.DataModel.Configuration;
using Galdalin.TrialBalance.DataModel.Engagement;
using Galdalin.TrialBalance.FrameworkUI.Repository;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Interfaces;
using Galdalin.TrialBalance.Infrastructure.Structures;
using Galdalin.TrialBalance.ReportOffice.WorkProgramRef;
using Galdalin.TrialBalance.ReportOffice.Data.PostingType;
using Galdalin.TrialBalance.Stores.Interfaces;
using Scripting;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using Galdalin.TrialBalance.LegacyReports.Structs;
using Microsoft.Office.Interop.Excel;
using Galdalin.TrialBalance.Domains.Repository;
using Galdalin.TrialBalance.Domains.Types;
using Galdalin.TrialBalance.ReportOffice.Core;
using Galdalin.TrialBalance.ReportOffice.Data.PrintSelection;
using Galdalin.TrialBalance.ReportOffice.Excel;
using Galdalin.TrialBalance.DataModel.ReportDesign;
using Galdalin.TrialBalance.FrameworkUI.Adapters.BusinessLogicSearch.Results;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyClassifiedDetailReport : LegacyReport
    {
        #region CLASS VARIABLES & CONSTANTS

        private const string ACCOUNTTYPE_E = "E";

        private const string ACCOUNTTYPE_A = "A";

        private const string ACCOUNTTYPE_L = "L";

        private const string TEXT_BLANK = "(blank)";

        private const string LOCAL_EN_CA = "en-CA";

        private const string TEXT_ACCOUNT = "ACCOUNT";

        private const string TEXT_DESCRIPTION = "DESCRIPTION";

        /// <summary>
        /// These readonly flags can only be set during construction, and the constructor shown sets
        /// each of them to false.
        /// </summary>
        private readonly bool bHideEmptyGroup;

        private readonly bool bIncludeAll;

        private readonly bool bPrintBlackWhite;

        private readonly bool bRefresh;

        private readonly bool bShowJEDetail;

        private readonly bool bShowWPRef;

        private readonly bool bZeroAccounts;

        /// <summary>
        /// Readonly, so the controller created in the constructor remains the one instance this
        /// report holds.
        /// </summary>
        private readonly TBSearchController g_GlobalTBSearch;

        private readonly int iColumnViewID;

        private readonly string m_sDateFormat;

        private readonly string mApppath;

        /// <summary>
        /// The constructor leaves this null; the base class receives the progress bar factory
        /// instead.
        /// </summary>
        private IProgressBar _progressBar;

        private bool IsPropertyOrCreate;

        private bool g_bWriteToIndex;

        private int g_lPivotHeight;

        private int g_lPivotWidth;

        private int g_lWriteToIndexSeqMax;

        /// <summary>
        /// These result dictionaries are not created by the constructor and start as null, so they
        /// must be filled before anything reads them.
        /// </summary>
        private TBSearchResultDictionary g_oColumnLinks_ViewRS;

        private TBSearchResultDictionary g_oColumnLinksRS;

        private TBSearchResultDictionary g_oColumnsRS;

        private Scripting.Dictionary g_oDicSheet4;

        /// <summary>
        /// These collections are not created by the constructor either and start as null.
        /// </summary>
        private Dictionary<int, int> g_oMatrixSheet1Dictionary;

        private OrderedDictionary g_oMatrixSheet4Dictionary;

        private TBSearchResultDictionary g_oWPRef_TextRS;

        private TBSearchResultDictionary g_oWPRef_ViewRS;

        private TBSearchResultDictionary g_oWPRefRS;

        private Dictionary<string, int> g_oWriteToIndexDic;

        private string g_szCPBDateByBinderGuid;

        private string g_szCPEDateByBinderGuid;

        private int GroupingID;

        private int iNumberOfColumns;

        private bool mBeginColHidden;

        private bool mIsConsolidateTB;

        private bool mIsWriteUpTB;

        private string mTbType;

        /// <summary>
        /// The Sheet1 bounds start at zero; the constructor does not set them.
        /// </summary>
        private int Sheet1Bottom;

        private int Sheet1Left;

        private int Sheet1Right;

        private int Sheet1Top;

        #endregion //CLASS VARIABLES & CONSTANTS

        /// <summary>
        /// Passes the progress bar factory to the base class unchanged; the factory is not called
        /// here.
        /// </summary>
        public LegacyClassifiedDetailReport(Func<IProgressBar> progressBarFactory) : base(progressBarFactory)
        {
            // Defaults come first, and the string fields get string.Empty so they are not null.
            // The try block then overwrites m_sDateFormat and mApppath.
            this.bHideEmptyGroup = false;
            this.bIncludeAll = false;
            this.bPrintBlackWhite = false;
            this.bShowJEDetail = false;
            this.bShowWPRef = false;
            this.bZeroAccounts = false;
            this.iColumnViewID = 0;
            this.m_sDateFormat = string.Empty;
            this.mApppath = string.Empty;
            this.g_szCPBDateByBinderGuid = string.Empty;
            this.g_szCPEDateByBinderGuid = string.Empty;
            this.mTbType = string.Empty;
            try
            {
                // The short date format from the localizer replaces the empty default.
                this.m_sDateFormat = Localizer.DateFormatShort;
                this.bRefresh = false;
                this.mApppath = GlobalPaths.AppPath;
                this.g_GlobalTBSearch = new TBSearchController();
            }
            catch (Exception e3)
            {
                // The aspect receives only the caught exception, with a null instance and null
                // arguments, so the handler cannot tell which report object failed.
                PostSharp.ImplementationDetails_c1efbdb9.AspectExceptionSupport.ExceptionAspect.OnException(new PostSharp.Aspects.MethodExecutionArgs((object)null, (PostSharp.Aspects.Arguments)null)
                {
                    Exception = e3
                });
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers still see the constructor fail.
                throw;
            }
        }
    }
}
