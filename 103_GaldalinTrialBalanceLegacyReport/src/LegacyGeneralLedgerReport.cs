/*
 * Builds and refreshes an Excel general ledger report for a trial balance. RefreshGLReport does
 * the work only when the first worksheet is active. It binds the shared Excel application and
 * opens a client-cursor connection configured for the trial balance. It then pauses screen
 * updating, events and recalculation, checks for the required tokens, and reads the report type,
 * CPB date and column positions. Finally it recreates a session temp table and calls RefreshData.
 * CreateCurrent instead forces report type 1 for a valid write-up trial balance, configures the
 * connection the same way, calls SetupGlReport and saves the workbook. Column indexes, report
 * type, period count and date strings live in instance fields that are filled in before
 * RefreshData or SetupGlReport is called, so that order of steps must be kept.
 */
using System;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyGeneralLedgerReport
    {
        /// <summary>
        /// Fixed column numbers for the report fields, paired by name with the header captions that
        /// follow.
        /// </summary>
        private const int con_Account = 2;

        private const int con_JENum = 3;

        private const int con_Date = 4;

        private const int con_RefNum = 5;

        private const int con_Description = 6;

        private const int con_BegEnd = 7;

        private const int con_DebitCol = 9;

        private const int con_CreditCol = 11;

        /// <summary>
        /// Header captions searched for by FindAllColumns; where a field has two captions, the
        /// second is tried only after the first lookup fails.
        /// </summary>
        private const string con_TxtAccount = "Acct#";

        private const string con_TxtAccount2 = "Acc#";

        private const string con_TxtJENum = "JE#";

        private const string con_TxtJENum55 = "JE";

        private const string con_TxtDate = "Date";

        private const string con_TxtDate55 = "Transaction Date";

        private const string con_TxtRefNum = "Ref#";

        private const string con_TxtRefNum55 = "JE Ref#";

        private const string con_TxtDescription = "Description";

        private const string con_TxtBegEnd = "BegEnd";

        private const string con_TxtDebitCol = "DEBIT";

        private const string con_TxtCreditCol = "CREDIT";

        /// <summary>
        /// Account action codes 1 to 3, named replace, insert and delete.
        /// </summary>
        private const int con_AccountActionReplace = 1;

        private const int con_AccountActionInsert = 2;

        private const int con_AccountActionDelete = 3;

        // these are initialized by FindAllColumns
        private int ColAccount;

        private int ColJENum;

        private int ColDate;

        private int ColRefNum;

        private int ColDescription;

        private int ColBegEnd;

        private int ColDebitCol;

        private int ColCreditCol;

        private const int con_STARTING = -2;

        private const string con_END_OF_LINE = "-1";

        /// <summary>
        /// Row number field; it is not read or written by the methods here.
        /// </summary>
        private int base_row;

        /// <summary>
        /// Binder GUID as a string: copied from the global binderGuid in RefreshGLReport, or from
        /// the argument in CreateCurrent.
        /// </summary>
        private string _binderGuid;

        /// <summary>
        /// Period count: 0 for report type 1, otherwise taken from GetPeriod during
        /// RefreshGLReport.
        /// </summary>
        private int iPeriods;

        private string[] oDateArr;

        /// <summary>
        /// Report type: 1 when the workbook's Workpaper Type property is exactly CAOGL, and always
        /// 1 in CreateCurrent; 2 for any other property value; left unchanged when the property is
        /// absent.
        /// </summary>
        private int iReportType;

        private string m_sDateFormat;

        /// <summary>
        /// Result of GetTBType for the configured trial balance integer ID.
        /// </summary>
        private int mTbType;

        /// <summary>
        /// Binder CPB date formatted MM/dd/yyyy; when the binder or its date is null it falls back
        /// to the OLE Automation zero date, which is 12/30/1899.
        /// </summary>
        private string sCPBDate;

        /// <summary>
        /// Current local date in ISO yyyy-MM-dd form, set on each run.
        /// </summary>
        private string sCurDate;

        /// <summary>
        /// Set to the same value as sCPBDate in both entry points.
        /// </summary>
        private string sCPBJEDate;

        /// <summary>
        /// Created anew on each run with a client-side cursor, then passed by ref to
        /// ConfigureByWorkpaperGuid, so whatever instance that call leaves here is what later
        /// queries use.
        /// </summary>
        private System.Data.Common.DbConnection connection;

        /// <summary>
        /// Reset to null at the start of every refresh.
        /// </summary>
        private Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oBalanceRS;

        private Galdalin.TrialBalance.DAL.TBSearchController g_GlobalTBLinkSearch;

        /// <summary>
        /// Handed to RefreshData; readonly, so only a constructor can assign it.
        /// </summary>
        private readonly Func<Galdalin.TrialBalance.Infrastructure.Interfaces.IProgressBar> _progressBarFactory;

        /// <summary>
        /// Looks up each column by its header caption with FindColumn, passing 10 as the second
        /// argument, and stores the result in the Col fields. Account falls back to its second
        /// caption on any negative result; JE number, date and ref number fall back only on -1.
        /// Always returns null.
        /// </summary>
        public object FindAllColumns()
        {
            object FindAllColumnsRet = default;

            try
            {
                ColAccount = LegacyReportsStaticFunctions.FindColumn(con_TxtAccount, 10);
                if (ColAccount < 0)
                    ColAccount = LegacyReportsStaticFunctions.FindColumn(con_TxtAccount2, 10);
                ColJENum = LegacyReportsStaticFunctions.FindColumn(con_TxtJENum, 10);
                if (ColJENum == -1)
                    ColJENum = LegacyReportsStaticFunctions.FindColumn(con_TxtJENum55, 10);
                ColDate = LegacyReportsStaticFunctions.FindColumn(con_TxtDate, 10);
                if (ColDate == -1)
                    ColDate = LegacyReportsStaticFunctions.FindColumn(con_TxtDate55, 10);
                ColRefNum = LegacyReportsStaticFunctions.FindColumn(con_TxtRefNum, 10);
                if (ColRefNum == -1)
                    ColRefNum = LegacyReportsStaticFunctions.FindColumn(con_TxtRefNum55, 10);
                ColDescription = LegacyReportsStaticFunctions.FindColumn(con_TxtDescription, 10);
                ColBegEnd = LegacyReportsStaticFunctions.FindColumn(con_TxtBegEnd, 10);
                ColDebitCol = LegacyReportsStaticFunctions.FindColumn(con_TxtDebitCol, 10);
                ColCreditCol = LegacyReportsStaticFunctions.FindColumn(con_TxtCreditCol, 10);
                FindAllColumnsRet = null;
            }
            catch (Exception exception)
            {
                // The exception is handed to the trace aspect's OnException and then rethrown with
                // a bare throw, which keeps the original stack trace.
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                args.Exception = exception;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect781.OnException(args);
                throw;
            }

            return FindAllColumnsRet;
        }

        /// <summary>
        /// Refreshes the report on the active workbook. The whole run is skipped, returning null,
        /// unless the active sheet is the first sheet. Every path that does not throw returns null.
        /// </summary>
        public object RefreshGLReport(Microsoft.Office.Interop.Excel._Application oApp)
        {
            object RefreshGLReportRet = default;

            try
            {
                // This check reads the global application as it stood before oApp is stored into
                // it inside the inner try.
                if (((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index == 1)
                {
                    int startingCol;
                    int startingRow;
                    string sSelect;
                    UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper oTBSummaryRS = null;
                    startingCol = 0;
                    startingRow = 0;
                    sSelect = string.Empty;
                    Microsoft.Office.Interop.Excel.Application settingsApp = null;
                    // Stays null until the old settings are read; the finally block uses that to
                    // decide whether anything needs restoring.
                    bool? oldScreenUpdating = null;
                    bool oldEnableEvents = true;
                    Microsoft.Office.Interop.Excel.XlCalculation oldCalculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                    try
                    {
                        LegacyReportsGlobalVariables.oxlAPP = oApp as Microsoft.Office.Interop.Excel.Application;
                        g_oBalanceRS = null;
                        // The trial balance integer ID comes back through the ref argument and is
                        // then copied to gTrialBalanceIntID2.
                        connection = UpgradeHelpers.VB6.DB.AdoFactoryManager.GetFactory().CreateConnection();
                        UpgradeHelpers.VB6.DB.ADO.ADOConnectionSettingsHelper.SetCursorLocation(connection, UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient);
                        Galdalin.TrialBalance.BL.AoDB.ConfigureByWorkpaperGuid((Galdalin.TrialBalance.Infrastructure.BinderGuid)LegacyReportsGlobalVariables.binderGuid, (Galdalin.TrialBalance.Infrastructure.WorkpaperGuid)LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref connection);
                        LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;
                        mTbType = GetTBType(connection, LegacyReportsGlobalVariables.gTrialBalanceIntID);
                        // Screen updating, events and manual calculation are switched off here and
                        // the previous settings are restored when this method leaves, including on
                        // failure.
                        settingsApp = LegacyReportsGlobalVariables.oxlAPP;
                        oldCalculation = settingsApp.Calculation;
                        oldEnableEvents = settingsApp.EnableEvents;
                        oldScreenUpdating = settingsApp.ScreenUpdating;
                        LegacyReportsGlobalVariables.oxlAPP.ScreenUpdating = false;
                        LegacyReportsGlobalVariables.oxlAPP.EnableEvents = false;
                        LegacyReportsGlobalVariables.oxlAPP.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                        // The report is refreshed only when FindNecessaryTokens returns true;
                        // otherwise message 410 is shown and the sheet is left as is.
                        if (LegacyReportsStaticFunctions.FindNecessaryTokens() == true)
                        {
                            // The active cell is remembered so that the same cell can be selected
                            // again after the refresh.
                            startingRow = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Row;
                            startingCol = LegacyReportsGlobalVariables.oxlAPP.ActiveCell.Column;
                            GetReportType();
                            _binderGuid = LegacyReportsGlobalVariables.binderGuid;
                            // Recomputed with the same connection and ID after the report type has
                            // been read.
                            mTbType = GetTBType(connection, LegacyReportsGlobalVariables.gTrialBalanceIntID);
                            using (Galdalin.TrialBalance.BL.IContext context = Galdalin.TrialBalance.BL.Context.Instance)
                            {
                                Galdalin.TrialBalance.BL.Entities.IBinderEntity binder = context.GetBinder((Galdalin.TrialBalance.Infrastructure.BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                                // The "is object" test checks for null before CpbDate is cast to
                                // DateTime.
                                sCPBDate = (binder != null && binder.CpbDate is object ? (DateTime)binder.CpbDate : DateTime.FromOADate(0d)).ToString("MM/dd/yyyy");
                                sCPBJEDate = sCPBDate;
                            }

                            sCurDate = DateTime.Now.ToString("yyyy-MM-dd");
                            // delete the temporary table if it already exists
                            sSelect = "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#CalculatedBalanceExpression')) BEGIN DROP TABLE #CalculatedBalanceExpression END ";
                            // re-create the temporary table
                            sSelect = sSelect + "CREATE TABLE  #CalculatedBalanceExpression (BalanceTypePeriodMappingIntID INT, CalculatedBalanceExpression VARCHAR(2048),  PeriodIntNo SMALLINT) ";
                            // add index on the temporary table
                            sSelect = sSelect + "create clustered index clind_#CalculatedBalanceExpression on #CalculatedBalanceExpression (BalanceTypePeriodMappingIntID)";
                            // The batch drops, recreates and indexes #CalculatedBalanceExpression
                            // on this connection. A # temp table is visible only to its own
                            // session, so any later query that uses it must run on this same
                            // connection.
                            oTBSummaryRS = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper(string.Empty);
                            oTBSummaryRS.CursorLocation = UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient;
                            oTBSummaryRS.Open(sSelect, connection, UpgradeHelpers.VB6.DB.ADO.LockTypeEnum.adLockReadOnly);
                            // Column positions are resolved before the period count and
                            // RefreshData, which runs last.
                            FindAllColumns();
                            // Report type 1 uses no periods. Any other value gets its count from
                            // GetPeriod, including a value left from an earlier call or the
                            // default 0 when the Workpaper Type property is missing.
                            if (iReportType == 1)
                            {
                                iPeriods = 0;
                            }
                            else
                            {
                                iPeriods = GetPeriod();
                            }

                            RefreshData(_progressBarFactory);
                            // The print area is set for the active sheet, identified by its index.
                            LegacyReportsStaticFunctions.SetPrintArea(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index);
                            ((Microsoft.Office.Interop.Excel.Range)LegacyReportsGlobalVariables.oxlAPP.Cells[startingRow, startingCol]).Select();
                        }
                        else
                        {
                            Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox((Galdalin.TrialBalance.Infrastructure.MessageId)410, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                        }

                        RefreshGLReportRet = null;
                        // Returning from inside the try still runs the finally block, so the Excel
                        // settings are restored on success too.
                        return RefreshGLReportRet;
                    }
                    catch (Exception ex)
                    {
                        // Errors here are logged and shown to the user but not rethrown, so the
                        // outer catch does not see them and the method returns null.
                        Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                        Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
                    }
                    finally
                    {
                        // If the failure came before the old settings were captured, settingsApp
                        // is still null and Excel is left untouched.
                        if (oldScreenUpdating.HasValue)
                        {
                            settingsApp.Calculation = oldCalculation;
                            settingsApp.EnableEvents = oldEnableEvents;
                            settingsApp.ScreenUpdating = oldScreenUpdating.Value;
                        }
                    }

                    RefreshGLReportRet = null;
                }
                else
                {
                    RefreshGLReportRet = null;
                }
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                args.Exception = exception;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect782.OnException(args);
                throw;
            }

            return RefreshGLReportRet;
        }

        /// <summary>
        /// Reads the Workpaper Type custom document property when it exists. Sets both iReportType
        /// and the global iGReportType to 1 when the value equals CAOGL under a case-sensitive
        /// ordinal == comparison, and to 2 for any other value. Returns null.
        /// </summary>
        private object GetReportType()
        {
            object GetReportTypeRet = default;

            try
            {
                if (LegacyReportsStaticFunctions.Find_WorkbookCustomDocProperty(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, "Workpaper Type"))
                {
                    if (Convert.ToString(((Microsoft.Office.Core.DocumentProperties)LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook.CustomDocumentProperties)["Workpaper Type"].Value) == "CAOGL")
                    {
                        iReportType = 1;
                        LegacyReportsGlobalVariables.iGReportType = 1;
                    }
                    else
                    {
                        iReportType = 2;
                        LegacyReportsGlobalVariables.iGReportType = 2;
                    }
                }

                GetReportTypeRet = null;
            }
            catch (Exception exception)
            {
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                args.Exception = exception;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect783.OnException(args);
                throw;
            }

            return GetReportTypeRet;
        }

        /// <summary>
        /// Creates and saves the current report for a write-up trial balance. Events, calculation,
        /// screen updating and the status bar are set by nested scope objects with DefaultState
        /// restore behavior. On leaving, by return or by exception, these scopes are disposed in
        /// reverse order of creation.
        /// </summary>
        public void CreateCurrent(Microsoft.Office.Interop.Excel.Application oApp, Galdalin.TrialBalance.Infrastructure.BinderGuid binderGuid, Galdalin.TrialBalance.Infrastructure.WorkpaperGuid tbGuid, int jeTypeIntId)
        {
            try
            {
                using (Galdalin.CommonLibrary.Office.Excel.ScopeExcelEnableEvents enableEventsScope = new Galdalin.CommonLibrary.Office.Excel.ScopeExcelEnableEvents(oApp, false, Galdalin.CommonLibrary.ScopeStateRestoreBehavior.DefaultState))
                {
                    using (Galdalin.CommonLibrary.Office.Excel.ScopeExcelCalculation calculationScope = new Galdalin.CommonLibrary.Office.Excel.ScopeExcelCalculation(oApp, Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual, Galdalin.CommonLibrary.ScopeStateRestoreBehavior.DefaultState))
                    {
                        using (Galdalin.CommonLibrary.Office.Excel.ScopeExcelScreenUpdating screenUpdatingScope = new Galdalin.CommonLibrary.Office.Excel.ScopeExcelScreenUpdating(oApp, false, Galdalin.CommonLibrary.ScopeStateRestoreBehavior.DefaultState))
                        {
                            using (Galdalin.CommonLibrary.Office.Excel.ScopeExcelStatusBar statusBarScope = new Galdalin.CommonLibrary.Office.Excel.ScopeExcelStatusBar(oApp, false, Galdalin.CommonLibrary.ScopeStateRestoreBehavior.DefaultState))
                            {
                                try
                                {

                                    // Screen updating is switched on only around CallDoEvents,
                                    // then switched off again for the rest of the work.
                                    oApp.ScreenUpdating = true;
                                    Galdalin.TrialBalance.Infrastructure.GlobalFunctions.CallDoEvents();
                                    oApp.ScreenUpdating = false;
                                    LegacyReportsGlobalVariables.oxlAPP = oApp;
                                    _binderGuid = (string)binderGuid;
                                    // The report type is forced to 1 here, without reading the
                                    // Workpaper Type property.
                                    iReportType = 1;
                                    LegacyReportsGlobalVariables.iGReportType = 1;
                                    // An invalid trial balance GUID shows message 1456. A valid
                                    // GUID that is not a write-up trial balance shows message 680.
                                    // Only write-up trial balances get a report.
                                    if (tbGuid.IsValid)
                                    {
                                        if (Galdalin.TrialBalance.BL.AoDB.IsWriteUpTrialBalance(binderGuid, tbGuid))
                                        {
                                            // The binder lookup below reads the global binderGuid
                                            // rather than the binderGuid argument, so it runs
                                            // after this call.
                                            LegacyReportsStaticFunctions.SetGlobalVariables(oApp, (Galdalin.TrialBalance.Infrastructure.BinderGuid)_binderGuid, tbGuid);
                                            connection = UpgradeHelpers.VB6.DB.AdoFactoryManager.GetFactory().CreateConnection();
                                            UpgradeHelpers.VB6.DB.ADO.ADOConnectionSettingsHelper.SetCursorLocation(connection, UpgradeHelpers.VB6.DB.ADO.CursorLocationEnum.adUseClient);
                                            Galdalin.TrialBalance.BL.AoDB.ConfigureByWorkpaperGuid((Galdalin.TrialBalance.Infrastructure.BinderGuid)_binderGuid, tbGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID, ref connection);
                                            mTbType = GetTBType(connection, LegacyReportsGlobalVariables.gTrialBalanceIntID);

                                            using (Galdalin.TrialBalance.BL.IContext context = Galdalin.TrialBalance.BL.Context.Instance)
                                            {
                                                Galdalin.TrialBalance.BL.Entities.IBinderEntity binder = context.GetBinder((Galdalin.TrialBalance.Infrastructure.BinderGuid)LegacyReportsGlobalVariables.binderGuid);
                                                sCPBDate = (binder != null && binder.CpbDate is object ? (DateTime)binder.CpbDate : DateTime.FromOADate(0d)).ToString("MM/dd/yyyy");
                                                sCPBJEDate = sCPBDate;
                                            }

                                            sCurDate = DateTime.Now.ToString("yyyy-MM-dd");
                                            // SetupGlReport is called with true and the trial
                                            // balance GUID, after the connection, type, CPB date
                                            // and current date fields have been set.
                                            SetupGlReport(true, tbGuid);
                                            LegacyReportsStaticFunctions.SetPrintArea(((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index);
                                            // Clearing the center footer is attempted, and any
                                            // failure is ignored so that printing setup and saving
                                            // still go ahead.
                                            try
                                            {
                                                ((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.Sheets[((Microsoft.Office.Interop.Excel.Worksheet)LegacyReportsGlobalVariables.oxlAPP.ActiveSheet).Index]).PageSetup.CenterFooter = null;
                                            }
                                            catch
                                            {
                                            }

                                            // The workbook is set to print in black and white
                                            // before it is saved.
                                            LegacyReportsStaticFunctions.PrintSheetAsBlackAndWhite(LegacyReportsGlobalVariables.oxlAPP.ActiveWorkbook, true);
                                            // SAVING
                                            SavingWorkBook(Galdalin.TrialBalance.Infrastructure.Localizer.GetMessage((Galdalin.TrialBalance.Infrastructure.MessageId)5727) + " Current Report", " ", jeTypeIntId);
                                            // After saving, an information message titled Report
                                            // Creation is shown and the binder is refreshed
                                            // through AutoAppProxy.
                                            Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox((Galdalin.TrialBalance.Infrastructure.MessageId)2071, Microsoft.VisualBasic.MsgBoxStyle.Information, string.Empty, "Report Creation");
                                            Galdalin.TrialBalance.Infrastructure.AutoAppProxy.RefreshBinder((Galdalin.TrialBalance.Infrastructure.BinderGuid)_binderGuid);
                                        }
                                        else
                                        {
                                            Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox((Galdalin.TrialBalance.Infrastructure.MessageId)680, Microsoft.VisualBasic.MsgBoxStyle.OkOnly);
                                        }
                                    }
                                    else
                                    {
                                        Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox((Galdalin.TrialBalance.Infrastructure.MessageId)1456, Microsoft.VisualBasic.MsgBoxStyle.Critical);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Errors raised inside the scopes are logged and shown but not
                                    // rethrown. The scopes therefore still dispose normally, and
                                    // the outer catch sees only failures from creating or
                                    // disposing them.
                                    Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                                    Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), ex);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // The exception is handed to the trace aspect's OnException and then rethrown with
                // its original stack trace.
                PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, null);
                args.Exception = exception;
                PostSharp.ImplementationDetails_c1efbdb9.TraceAspectSet6.ExceptionTraceAspect784.OnException(args);
                throw;
            }
        }
    }
}
