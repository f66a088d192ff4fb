/*
 * Exposes trial-balance summary operations to COM clients. Every public member forwards to one
 * shared TBSummaryTrialBalance instance through ApplicationEntryPoint.Invoke. Each call passes a
 * default of its return type: an empty string, false or a null Recordset. The two setup methods,
 * InitTBConn and SetComInteropValues, also pass ConfigurableExceptionHandler.Rethrow.Always.
 * TBLink is the one call that goes to a command query rather than the summary object.
 */
using System;
using ADODB;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.TBSummary;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.BL.Facade.Config;
using PostSharp.LanteLioAspects.CodeArchitecture;
using LanteLio.RefactoringTask;
using TbQueries = Galdalin.TrialBalance.BL.CommandQuery.TbQueries;

namespace Galdalin.TrialBalance.BL.Facade.LegacyCom.TBSummary
{
    /// <summary>
    /// With AutoDual, COM generates a class interface from the public members in declaration order,
    /// so adding or reordering members changes the layout early-bound clients see; the ProgId and
    /// Guid are what clients bind to.
    /// </summary>
    [ProgId("Galdalin_TrialBalance_BL_Facade.clsTB")]
    [Guid("FE734AB4-2CCA-4387-88D1-77BD5C0874C8")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class clsTB
    {
        /// <summary>
        /// Created once in the constructor and used by every public and private member, so all
        /// calls on one COM object share its state.
        /// </summary>
        private readonly TBSummaryTrialBalance _tbSummaryTrialBalance;
        /// <summary>
        /// Set by Dispose(bool) so that only the first disposal changes it.
        /// </summary>
        bool _disposed;


        #region Construction and Finalization

        /// <summary>
        /// Creates the summary object before calling FacadeAssemblyStartup.Instance.Start.
        /// </summary>
        public clsTB()
        {
            _tbSummaryTrialBalance = new TBSummaryTrialBalance();
            FacadeAssemblyStartup.Instance.Start();
        }


        #endregion _
        #region Public Properties

        /// <summary>
        /// Each property read goes through Invoke, with string.Empty as the fallback.
        /// </summary>
        public string BinderGuid =>
            ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.BinderGuid, string.Empty)
            ;

        public string TBGuid =>
            ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.TBGuid, string.Empty);

        public string TBName =>
            ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.TBName, string.Empty);

        #endregion
        #region Public Methods

        /// <summary>
        /// A lambda cannot capture ref parameters, so the GUIDs are copied into locals, passed by
        /// ref inside the lambda, and copied back to the caller afterwards.
        /// </summary>
        public bool InitTBConn(ref string binderGuid, ref string trialBalanceGuid)
        {
            string binderGuidRefParam = binderGuid;
            string trialBalanceGuidRefParam = trialBalanceGuid;
            bool result = ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.InitTBConn(ref binderGuidRefParam, ref trialBalanceGuidRefParam), false,
                ConfigurableExceptionHandler.Rethrow.Always);
            // The write-back runs after Invoke returns, so the caller sees whatever values the
            // locals hold at that point.
            binderGuid = binderGuidRefParam;
            trialBalanceGuid = trialBalanceGuidRefParam;
            return result;
        }


        /// <summary>
        /// Uses the same copy-in, copy-out pattern as InitTBConn for the integer ID and the
        /// database name.
        /// </summary>
        public bool SetComInteropValues(string sBinGuid, string workpaperGuid, ref int trialBalanceIntID, string tbGlobalGuid, ref string dbName)
        {
            int trialBalanceIntIDRefParam = trialBalanceIntID;
            string dbNameRefParam = dbName;
            // The explicit string-to-GUID-type conversions run inside the lambda, so they happen
            // under Invoke along with the call itself.
            bool result = ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.SetComInteropValues((Infrastructure.BinderGuid)sBinGuid, (WorkpaperGuid)workpaperGuid, ref trialBalanceIntIDRefParam, (TrialBalanceGuid)tbGlobalGuid, ref dbNameRefParam), false,
                ConfigurableExceptionHandler.Rethrow.Always);
            trialBalanceIntID = trialBalanceIntIDRefParam;
            dbName = dbNameRefParam;
            return result;
        }



        public string GetTBInfo(int eInfoWanted) =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetTBInfo(eInfoWanted), string.Empty);



        /// <summary>
        /// The Recordset getters all pass a typed null as the fallback, which lets the generic
        /// Invoke infer Recordset.
        /// </summary>
        public Recordset GetAccountDetailList() =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetAccountDetailList(), (Recordset)null);



        public Recordset GetGroupingListList() =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetGroupingListList(), (Recordset)null);



        public Recordset GetBalanceColumnList() =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetBalanceColumnList(), (Recordset)null);



        public Recordset GetPPBalanceColumnList(int iCurBalanceCol) =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetPPBalanceColumnList(iCurBalanceCol), (Recordset)null);



        public Recordset GetPPBalanceColumn(int iCurBalanceCol, int iPeriod) =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetPPBalanceColumn(iCurBalanceCol, iPeriod), (Recordset)null);



        public Recordset GetGrouping(int iGroupingListUID) =>
        ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetGrouping(iGroupingListUID), (Recordset)null);



        /// <summary>
        /// Reads BinderGuid and TBName from the summary object inside the lambda, so the values
        /// current at call time are used, and passes them with the grouping, column, level and
        /// account arguments to TBLinkEvaluateCommand.
        /// </summary>
        public string TBLink(int iGroupingList, int iBlanceCol, int eLevel, string sAccountName) =>
            ApplicationEntryPoint.Invoke(
                () => TbQueries.TBLinkEvaluateCommand.Invoke(iGroupingList,
                    iBlanceCol,
                    eLevel,
                    sAccountName,
                    _tbSummaryTrialBalance.BinderGuid,
                    _tbSummaryTrialBalance.TBName),
                string.Empty);

        /// <summary>
        /// The ref value is copied into a local so the lambda can use it; the caller's variable is
        /// not assigned afterwards.
        /// </summary>
        public string GetTBLinkRatioClass(ref int eTBLinkRatioClass)
        {
            int eTBLinkRatioClassParam = eTBLinkRatioClass;
            return ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetTBLinkRatioClass(eTBLinkRatioClassParam),
                string.Empty);
        }


        public string GetTBLinkAccountType(ref int eTBLinkAccountType)
        {
            int eTBLinkAccountTypeParam = eTBLinkAccountType;
            return ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetTBLinkAccountType(eTBLinkAccountTypeParam),
                string.Empty);
        }


        public string GetTBLinkAccountClass(ref int eTBLinkAccountClass)
        {
            int eTBLinkAccountClassParam = eTBLinkAccountClass;
            return ApplicationEntryPoint.Invoke(() => _tbSummaryTrialBalance.GetTBLinkAccountClass(eTBLinkAccountClassParam),
                string.Empty);
        }

        /// <summary>
        /// Runs the shared disposal path, then suppresses finalization for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [DoAsDescribed("Refactor Facade")]
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        #endregion  _
        #region Private Methods

        /// <summary>
        /// These helpers read the summary object directly, without the Invoke wrapper or a fallback
        /// value.
        /// </summary>
        private string BinderGuidInternal() =>
            _tbSummaryTrialBalance.BinderGuid;

        private string TbGuidInternal() =>
            _tbSummaryTrialBalance.TBGuid;

        private string TbNameInternal() =>
            _tbSummaryTrialBalance.TBName;

        private Recordset GetAccountDetailListInternal() =>
            _tbSummaryTrialBalance.GetAccountDetailList();

        private Recordset GetGroupingListListInternal() =>
            _tbSummaryTrialBalance.GetGroupingListList();

        private Recordset GetBalanceColumnListInternal() =>
            _tbSummaryTrialBalance.GetBalanceColumnList();
        #endregion  _
    }
}
