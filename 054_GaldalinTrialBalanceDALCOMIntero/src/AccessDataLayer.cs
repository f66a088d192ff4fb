/*
 * Exposes a COM-visible data-access class whose members forward calls to two data-manager types.
 * One Galdalin.TrialBalance.DAL.AdoTemp.DBManager is held in DataManager for the CI methods, the
 * inserts and updates, and the temp-database work. A fresh Galdalin.TrialBalance.DAL.ADO.DBManager
 * is created inside each of the non-CI connection and query methods. Most read methods build SQL
 * text with a static query helper, run it through GetConnDataSetCI (which times the call and
 * traces any exception before rethrowing), and hand the ADODB Recordset back to the caller. A few
 * methods reduce a recordset to an int, a bool or a DataSet. SetConnAttributeCI, ConnOpenCI and
 * the CI queries all reach one DataManager instance, so any connection settings that manager keeps
 * are shared across them for the life of this object.
 */
using System;
using System.Data;
using System.Collections;

using Galdalin.TrialBalance.DAL.ADO;
using Galdalin.CommonLibrary.Tracing;
using System.Runtime.InteropServices;
using Galdalin.TrialBalance.Translation;
using Galdalin.TrialBalance.DAL.AdoTemp;
using ADODB;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    /// <summary>
    /// The default-interface attribute makes COM clients bind to IAccessDataLayer when they create
    /// this class. The fixed Guid is the class identifier those clients use to create it, so
    /// changing it leaves existing registrations pointing at an identifier this class no longer
    /// has.
    /// </summary>
    [ComDefaultInterface(typeof(IAccessDataLayer))]   
    [Guid("4A722B7C-B758-4629-8DC8-9A827EA62543")]
    public class AccessDataLayer : IAccessDataLayer
    {

        /// <summary>
        /// DBProvider returns this value exactly as stored here, independent of what either
        /// DBManager holds. Being public, it can be written directly by .NET code.
        /// </summary>
        public DataProviderType dataProviderType;
        /// <summary>
        /// Backing value for the ConnectionString property, which returns it unchanged. It is
        /// separate from the CI connection string that DataManager reports through
        /// GetConnectionStringCI.
        /// </summary>
        public string strConnectionString;
        /// <summary>
        /// The single AdoTemp.DBManager instance, made by the constructor. The CI, insert, update,
        /// stored-procedure and temp-database methods forward to it. The plain connection methods
        /// and GetConnDataSet use separate ADO.DBManager objects instead.
        /// </summary>
        public Galdalin.TrialBalance.DAL.AdoTemp.DBManager DataManager;

        /// <summary>
        /// Creates DataManager up front, so that the first COM call already has a manager to
        /// forward to. If that construction throws, the exception propagates out of the constructor
        /// and creation of the COM object fails.
        /// </summary>
        public AccessDataLayer()
        {
            try
            {
                DataManager = new Galdalin.TrialBalance.DAL.AdoTemp.DBManager(); 
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Casts the integer provider code straight to ADO.DataProviderType without a range check,
        /// so an unnamed numeric value passes through as-is. The call goes to a new ADO.DBManager
        /// that is created here and not kept, so any lasting effect depends on how that class
        /// stores its attributes.
        /// </summary>
        [ComVisible(true)]
        public void SetConnAttribute(int providerType, string connectionString) 
        {
            try
            {
                Galdalin.TrialBalance.DAL.ADO.DBManager dataManager = new Galdalin.TrialBalance.DAL.ADO.DBManager();
                dataManager.SetAttributeRtn((Galdalin.TrialBalance.DAL.ADO.DataProviderType)providerType, connectionString);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Hands the connection string, user and password to DataManager, the same instance that
        /// ConnOpenCI, ConnCloseCI and every CI query later use. Settings applied here therefore
        /// reach those calls if DataManager keeps them.
        /// </summary>
        [ComVisible(true)]
        public void SetConnAttributeCI(string Ad_ConnString, string Ad_User, string Ad_Pwd) 
        {
            try
            {
                DataManager.SetAttributeCIRtn( Ad_ConnString,Ad_User,Ad_Pwd);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Opens through a newly created ADO.DBManager rather than DataManager, so it does not act
        /// on the manager used by the CI methods.
        /// </summary>
        [ComVisible(true)]
        public void ConnOpen()
        {
            try
            {
                // Each call builds its own ADO.DBManager. Whether ConnOpen and ConnClose reach the
                // same underlying connection depends on that class, not on any state held here.
                Galdalin.TrialBalance.DAL.ADO.DBManager dataManager = new Galdalin.TrialBalance.DAL.ADO.DBManager();
                dataManager.OpenRtn();
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Like ConnOpen, this works on its own new ADO.DBManager instance, not on the one ConnOpen
        /// created, and it leaves DataManager untouched.
        /// </summary>
        [ComVisible(true)]
        public void ConnClose()
        {
            try
            {
                Galdalin.TrialBalance.DAL.ADO.DBManager dataManager = new Galdalin.TrialBalance.DAL.ADO.DBManager();
                dataManager.CloseRtn();
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Opens through DataManager, the instance that SetConnAttributeCI configured and that the
        /// CI queries below also use.
        /// </summary>
        [ComVisible(true)]
        public void ConnOpenCI()
        {
            try
            {
                DataManager.OpenCIRtn();
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Closes through DataManager. CI query methods called afterwards still go to this same
        /// instance.
        /// </summary>
        [ComVisible(true)]
        public void ConnCloseCI()
        {
            try
            {
                DataManager.CloseCIRtn();
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Reads ConnectionStringCI from DataManager on every call, so the result reflects that
        /// manager's current value. The attribute hides this method from COM, leaving it to .NET
        /// callers.
        /// </summary>
        [ComVisible(false)]
        public string GetConnectionStringCI()
        {
            string result;
            try
            {
                result = DataManager.ConnectionStringCI;
            }
            catch (Exception ex) { throw; }
            return result;
        }

        /// <summary>
        /// Returns strConnectionString without consulting either DBManager, so the result can
        /// differ from what GetConnectionStringCI reports. The attribute hides it from COM.
        /// </summary>
        [ComVisible(false)]
        public string ConnectionString
        {
            get
            {
                string result;
                try
                {
                    result =  this.strConnectionString;
                }
                catch (Exception ex) { throw; }
                return result;
            }
        }

        /// <summary>
        /// Returns the dataProviderType field as held by this object. The attribute hides it from
        /// COM, and no data manager is queried.
        /// </summary>
        [ComVisible(false)]
        public DataProviderType DBProvider
        {
            get 
            {
                DataProviderType result;
                try
                {
                    result = this.dataProviderType;
                }
                catch (Exception ex) { throw; }
                return result;
            }
        }
        
        /// <summary>
        /// Central read path for the CI methods: most query wrappers below build SQL text and call
        /// this. The returned recordset is whatever DataManager's inline-query method produces. A
        /// failure is traced here once and then rethrown to the wrapper, whose own catch passes it
        /// on unchanged.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSetCI(string sqlString)
        { 
            // The using block guarantees that FunctionTimer is disposed when the block exits,
            // whether by the return or by the rethrow.
            using (new FunctionTimer())
            {
                try
                {
                    // The Recordset created on this line is replaced by the object DataManager
                    // returns, and that returned object is what the caller receives.
                    ADODB.Recordset rs = new Recordset();
                    rs = DataManager.GetRecordsetSetFromInlineQuery_StoredProcADODB(sqlString);
                    return rs;
                }
                catch (Exception ex)
                {
                    // This is the only place in the class that traces exceptions. Methods that
                    // call DataManager directly rethrow without writing to GaldalinTrace.
                    GaldalinTrace.WriteException(ex);
                    // throw; without an operand keeps the original stack trace, so COM callers see
                    // where the failure actually arose.
                    throw;
                }
            }
        }    

         /// <summary>
         /// Passes one name string and one integer value through to DataManager unchanged and
         /// returns nothing. A failure surfaces only as the rethrown exception.
         /// </summary>
         [ComVisible(true)]
        public void ExecuteStoredProcedureADODB(string sqlString, string ParamName1, int iparamID1)
         { 
            try
            {                
                DataManager.ExecuteStoredProcedureADODB(sqlString,ParamName1,iparamID1);
            }
            catch (Exception ex) { throw; }
        }

         /// <summary>
         /// Overload taking both name strings first and then both integers. That order is kept
         /// exactly when forwarding, so callers must supply the names before the values.
         /// </summary>
         [ComVisible(true)]
         public void ExecuteStoredProcedureADODB(string sqlString, string ParamName1, string PAramName2, int iparamID1, int iParamID2)
         {
             try
             {
                 DataManager.ExecuteStoredProcedureADODB(sqlString, ParamName1, PAramName2, iparamID1, iParamID2);
             }
             catch (Exception ex) { throw; }
         }

        /// <summary>
        /// Forwards the SQL text and two integers to DataManager's two-int overload. Unlike
        /// GetConnDataSetCI, this path has no timer and no exception tracing.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSetSPCI(string sqlString, int iparamID1,int iparamID2)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString,iparamID1,iparamID2 );
                return rs;
            }
            catch (Exception ex) { throw; }
        }   
    
         /// <summary>
         /// Both ArrayLists are passed by ref. If DataManager assigns a new list to either
         /// parameter, the caller's variable refers to that new list after the call returns.
         /// </summary>
         [ComVisible(true)]
        public ADODB.Recordset GetRecordsetSetFromStoredProcADODB(string StoredProcedureName,ref ArrayList Fields, ref ArrayList Parameters)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = DataManager.GetRecordsetSetFromStoredProcADODB(StoredProcedureName,ref Fields,ref Parameters );
                return rs;
            }
            catch (Exception ex) { throw; }
        }  
   
        /// <summary>
        /// All three extra arguments are strings, which binds to DataManager's three-string
        /// overload. Passing ints instead would select the three-int overload used by
        /// GetConnDataSetSPCIGeneric.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSetSPStringCI(string sqlString, string sparamID1, string sparamID2, string sparamID3)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, sparamID1, sparamID2, sparamID3);
                return rs;
            }
            catch (Exception ex) { throw; }
        }                   

        /// <summary>
        /// Three-integer form. Together with GetConnDataSetSPCI (two ints) and
        /// GetConnDataSetSPCIOneParm (one int), it covers one, two or three integer arguments after
        /// the SQL text.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSetSPCIGeneric(string sqlString, int iparamID1, int iparamID2, int iparamID3)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, iparamID1, iparamID2, iparamID3);
                return rs;
            }
            catch (Exception ex) { throw; }
        }


        /// <summary>
        /// Makes the same DataManager call with the same arguments as GetConnDataSetSPStringCI, so
        /// both methods return equivalent results for the same input.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSetSPStringTextCI(string sqlString, string sparamID1, string sparamID2, string sparamID3)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, sparamID1, sparamID2, sparamID3);
                return rs;
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Single-integer form, bound to the DataManager overload that takes one int after the SQL
        /// text. No timing or tracing is applied.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSetSPCIOneParm(string sqlString, int iparamID1)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, iparamID1);
                return rs;
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Runs the query on a new ADO.DBManager, the same type used by SetConnAttribute, ConnOpen
        /// and ConnClose, rather than on DataManager. It has no timer or trace.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConnDataSet(string sqlString)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                Galdalin.TrialBalance.DAL.ADO.DBManager dataManager = new Galdalin.TrialBalance.DAL.ADO.DBManager();
                rs = dataManager.GetRecordset(sqlString);
                return rs;
            }
            catch (Exception ex) { throw; }
        }
        /// <summary>
        /// Returns DataManager's int result unchanged. The flag arrives as a string, so the
        /// accepted flag values are decided by DataManager, not here.
        /// </summary>
        [ComVisible(true)]
        public int InsertGroupingList(int trialBalanceIntId, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear)
        {
            try
            {
                return DataManager.InsertGroupingList(trialBalanceIntId, vendorTypeIntID, sName, taxEntityNumber, selectedGroupingListFlg,sequence, m3IntStatus, creationIntYear);
            }
            catch (Exception ex) { throw; }
        }
        /// <summary>
        /// Same fields as InsertGroupingList, plus groupingListIntID as the second argument. The
        /// order is kept when forwarding, so COM callers must follow it exactly.
        /// </summary>
        [ComVisible(true)]
        public int InsertConsGroupingList(int trialBalanceIntId, int groupingListIntID, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear)
        {
            try
            {
                return DataManager.InsertConsGroupingList(trialBalanceIntId, groupingListIntID, vendorTypeIntID, sName, taxEntityNumber, selectedGroupingListFlg, sequence, m3IntStatus, creationIntYear);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Forwards the mapping fields in declared order. The formula string is passed through
        /// without any parsing in this class.
        /// </summary>
        [ComVisible(true)]
        public int InsertBalanceTypePeriodMapping(int trialBalanceIntId, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula)
        {
            try
            {
                return DataManager.InsertBalanceTypePeriodMapping(trialBalanceIntId, ReferencedMappingIntID, balanceTypeIntID, priorPeriodNo, description, abbreviation, formula);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Differs from InsertBalanceTypePeriodMapping only by the extra
        /// balanceTypePeriodMappingIntID second argument, which goes to DataManager's ByMaxID
        /// method.
        /// </summary>
        [ComVisible(true)]
        public int InsertBalanceTypePeriodMappingByMaxID(int trialBalanceIntId, int balanceTypePeriodMappingIntID, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula)
        {
            try
            {
                return DataManager.InsertBalanceTypePeriodMappingByMaxID(trialBalanceIntId, balanceTypePeriodMappingIntID, ReferencedMappingIntID, balanceTypeIntID, priorPeriodNo, description, abbreviation, formula);
            }
            catch (Exception ex) { throw; }
        }
        /// <summary>
        /// Ten arguments are forwarded positionally. periodIntNo, periodIntID and intYear are
        /// adjacent ints, so swapping them at the call site compiles and reaches DataManager in the
        /// wrong slots.
        /// </summary>
        [ComVisible(true)]
        public int InsertPeriod(int trialBalanceIntId, int periodTypeIntID,
           int periodIntNo, int periodIntID, int intYear,
           int priorYearNo, string currentPeriodFlg, int PeriodNoInYear, string isOpenFlg,
           int priorPeriodNo)
        {
            try
            {
                return DataManager.InsertPeriod(trialBalanceIntId, periodTypeIntID, periodIntNo, periodIntID, intYear,priorYearNo,currentPeriodFlg,PeriodNoInYear,isOpenFlg,priorPeriodNo);
            }
            catch (Exception ex) { throw; } 
        }
        /// <summary>
        /// Forwards the prior-period fields and returns DataManager's int result as-is.
        /// </summary>
        [ComVisible(true)]
        public int InsertPriorPeriod(int trialBalanceIntId, int priorPeriodNo, string name, string abbreviation)
        {
            try
            {
                return DataManager.InsertPriorPeriod(trialBalanceIntId,priorPeriodNo,name,abbreviation);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The subsidiary GUID travels as a plain string, so any format check happens inside
        /// DataManager. The integer options, including roundToNearestDigit, pass through untouched.
        /// </summary>
        [ComVisible(true)]
        public int InsertConsolidation(int trialBalanceIntId, string SubsidiaryDocGuid, int subsidiaryBalanceTypePeriodMappingIntID,
            int subsidiaryGroupingListIntID, int consolidateBalanceTypePeriodMappingIntID, int consolidationLevel, string nameInThisTrialBalanceFlg,
            int noOfPriorPeriodToImport, int sequence, int roundToNearestDigit)
        {
            try
            {
                return DataManager.InsertConsolidation(trialBalanceIntId, SubsidiaryDocGuid, subsidiaryBalanceTypePeriodMappingIntID,
            subsidiaryGroupingListIntID, consolidateBalanceTypePeriodMappingIntID, consolidationLevel, nameInThisTrialBalanceFlg,
            noOfPriorPeriodToImport, sequence, roundToNearestDigit);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Forwards one view column entry and returns DataManager's int result unchanged.
        /// </summary>
        [ComVisible(true)]
        public int InsertViewColumns(int trialBalanceIntId, int viewIntID, int balanceTypePeriodMappingIntID, int Sequence)
        {
            try
            {
                return DataManager.InsertViewColumns(trialBalanceIntId, viewIntID, balanceTypePeriodMappingIntID, Sequence);
            }
            catch (Exception ex) { throw; }  
        }

        /// <summary>
        /// DoNotDeleteFlg is a string flag passed through unchecked. The int result comes straight
        /// from DataManager.
        /// </summary>
        [ComVisible(true)]
        public int InsertViewList(int trialBalanceIntId, string Name, string DoNotDeleteFlg)
        {
            try
            {
                return DataManager.InsertViewList(trialBalanceIntId, Name, DoNotDeleteFlg);
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Like InsertViewList, with viewIntID supplied by the caller as the second argument.
        /// </summary>
        [ComVisible(true)]
        public int InsertConsViewList(int trialBalanceIntId, int viewIntID, string name, string doNotDeleteFlg)
        {
            try
            {
                return DataManager.InsertConsViewList(trialBalanceIntId, viewIntID, name, doNotDeleteFlg);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Fourteen positional arguments, including runs of adjacent ints and adjacent flag
        /// strings, forwarded in declared order. Swapping two arguments of the same type raises no
        /// compile error.
        /// </summary>
        [ComVisible(true)]
        public int InsertRptLeadSheetFormat(int trialBalanceIntId, int balanceTypePeriodMappingIntID,
            int referencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description,
            string abbreviation, string formula, int sequence, string doNotDeleteFlg,
            int formatIntID, string blockedFlg, int reportListIntID, string showDetailFlg)
        {
            try
            {
                return DataManager.InsertRptLeadSheetFormat(trialBalanceIntId, balanceTypePeriodMappingIntID, referencedMappingIntID, balanceTypeIntID, priorPeriodNo, description,
                    abbreviation, formula, sequence, doNotDeleteFlg, formatIntID, blockedFlg, reportListIntID, showDetailFlg);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Twenty-one arguments pass straight through. The string flags are not checked here, and
        /// the positional order must match DataManager's signature exactly.
        /// </summary>
        [ComVisible(true)]
        public int InsertGrouping(int trialBalanceIntId, string firstLevelIndex, string secondLevelIndex, 
            string name, int groupingLevel, int groupingListIntID, 
            int sequence, string doNotModifyFlag, int ratioClassIntID, 
            int accountClassIntID, string financialStatementItemFlg,
            string displayAsLineItemInFinancialStatementFlg, int vendorTypeIntID, string sendDataToTaxFlg, 
            string taxCodeIsOverrideFlg, int propertyNum, 
            int pageNumInTaxReturn, int lineNumInTaxReturn, 
            string workpaperReferenceLink, string optionCode, string groupingIndex)
        {
            try
            {
                return DataManager.InsertGrouping(trialBalanceIntId, firstLevelIndex, secondLevelIndex,
                    name,  groupingLevel,  groupingListIntID,
                     sequence,  doNotModifyFlag,  ratioClassIntID,
                     accountClassIntID,  financialStatementItemFlg,
                     displayAsLineItemInFinancialStatementFlg,  vendorTypeIntID, sendDataToTaxFlg,
                     taxCodeIsOverrideFlg,  propertyNum ,
                     pageNumInTaxReturn,  lineNumInTaxReturn,
                     workpaperReferenceLink,  optionCode,  groupingIndex);
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Unlike the other insert wrappers this returns nothing, so the caller learns of a failure
        /// only through the rethrown exception.
        /// </summary>
        [ComVisible(true)]
        public void InsertMapAccountGrouping(int trialBalanceIntId, int groupingIntID, int accountIntID)
        {
            try
            {
                DataManager.InsertMapAccountGrouping(trialBalanceIntId, groupingIntID, accountIntID);
            }
            catch (Exception ex) { throw; }  
        }

        /// <summary>
        /// COM passes the amount as a double, and new decimal(double) rounds it to at most 15
        /// significant digits before DataManager sees it. For example, 1234.5678 arrives as
        /// 1234.5678m. NaN, infinities or values outside decimal's range throw OverflowException
        /// before any insert.
        /// </summary>
        [ComVisible(true)]
        public int InsertBalance(int trialBalanceIntId, int accountIntID,
            int balanceTypePeriodMappingIntID, double newBalanceAmount)
        {
            try
            {
                return DataManager.InsertBalance(trialBalanceIntId,accountIntID,balanceTypePeriodMappingIntID,new decimal(newBalanceAmount));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Forwards the class fields and returns DataManager's int result. Sequence is an int
        /// supplied by the caller, not computed here.
        /// </summary>
        [ComVisible(true)]
        public int InsertAccountClass(int trialBalanceIntId, string abbreviation,
             string description, int accountTypeIntId, int sequence)
        {
            try
            {
                return DataManager.InsertAccountClass(trialBalanceIntId, abbreviation,  description,  accountTypeIntId, sequence);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Fifteen arguments, with the account id supplied by the caller. The nine trailing flag
        /// and symbol strings are forwarded unchecked.
        /// </summary>
        [ComVisible(true)]
        public int InsertAccount(int trialBalanceIntId, int AccountIntId, string sAccountCharNo, string sDescription, int AccountClassIntID,
            int RatioClassIntID, int DivisionIntID, int ForeignCurrencyExchangeRateTypeIntID, string AllowDeleteFlg, string IsRoundingAccountFlg,
            string CurrencySymbol, string SignFlg, string FlipDisplayFlg, string InactiveFlg, string IsRetainedEarningsAccountFlg)
        {
            try
            {
                return DataManager.InsertAccount(trialBalanceIntId, AccountIntId,  sAccountCharNo,  sDescription,  AccountClassIntID,
                 RatioClassIntID,  DivisionIntID,  ForeignCurrencyExchangeRateTypeIntID,  AllowDeleteFlg,  IsRoundingAccountFlg,
                 CurrencySymbol, SignFlg, FlipDisplayFlg, InactiveFlg, IsRetainedEarningsAccountFlg);
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Amount stays a double here and is not converted to decimal as in InsertBalance.
        /// DataManager's result is turned into a string with Convert.ToString for the COM return.
        /// </summary>
        [ComVisible(true)]
        public string InsertWriteUPJournalEntry(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID,
             int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note)
        {
            try
            {
               return Convert.ToString(DataManager.InsertWriteUPJournalEntry(trialBalanceIntId, WriteUpJournalTypeIntID, PeriodTypeIntID,
                            PeriodIntNo,  AccountIntID,  Description, TransactionDT,  Amount, WorkpaperReference,  Note));
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Returns DataManager's result as a string via Convert.ToString. The three rollforward
        /// flags are strings passed through unchecked.
        /// </summary>
        [ComVisible(true)]
        public string InsertJournalEntryHeader(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID,
            int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg,
            string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note)
        {
            try
            {
                return Convert.ToString(DataManager.InsertJournalEntryHeader(trialBalanceIntId, PeriodTypeIntID, JournalEntryTypeIntID,
                 PeriodIntNo, JournalEntryNo, Description,  WorkpaperReference, RecurringOnRollforwardFlg,
                 ReversingOnRollforwardFlg, EmptyRecurringOnRollForwardFlg, Note));
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Converts both doubles with new decimal(double), which keeps at most 15 significant
        /// digits, so 0.1 becomes 0.1m. NaN or infinity in either argument throws OverflowException
        /// before DataManager is called.
        /// </summary>
        [ComVisible(true)]
        public int InsertJournalEntryDetail(int trialBalanceIntId, string JournalEntryGuidString, int AccountIntID, double dDebit, double dCredit, int M3TypeIntID)
        {
            try
            {   
                // Both conversions run before the DataManager call, so an overflow in either one
                // aborts this method without forwarding anything.
                decimal Debit = new decimal(dDebit);
                decimal Credit = new decimal(dCredit);

                return DataManager.InsertJournalEntryDetail(trialBalanceIntId, JournalEntryGuidString, AccountIntID, Debit, Credit, M3TypeIntID);
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Forwards the folder, file and type code, and returns the string DataManager produces
        /// without change.
        /// </summary>
        [ComVisible(true)]
        public string CreateTempDatabaseFromBackup(string backupDatabaseFolder, string backupDatabaseFile, int tempTBDatabaseType)
        {
            try
            {
                return DataManager.CreateTempDatabaseFromBackup(backupDatabaseFolder, backupDatabaseFile, tempTBDatabaseType);
            }
            catch(Exception ex) { throw; }
        }

        /// <summary>
        /// Passes the name unchanged to DataManager's drop method and returns nothing.
        /// </summary>
        [ComVisible(true)]
        public void DropTempDatabase(string tempDatabaseName)
        {
            try
            {
                DataManager.DropTempDatabase(tempDatabaseName);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Forwards the ratio class fields and returns DataManager's int result.
        /// </summary>
        [ComVisible(true)]
        public int InsertRatioClass(int trialBalanceIntId, string abbreviation, string description, int accountClassIntId)
        {
            try
            {
                return DataManager.InsertRatioClass(trialBalanceIntId, abbreviation, description, accountClassIntId);
            }
            catch (Exception ex) { throw;  }
        }

        #region ProductivityOptimization

        /// <summary>
        /// Shows the pattern used by the reads from here on: a static query class builds the SQL
        /// text from the arguments, and GetConnDataSetCI runs it with timing and exception tracing.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsByCategory(int trialBalanceIntID, int typeid)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsByCategory(trialBalanceIntID, typeid));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// SQL comes from ChartOfAccountsQuery.GetAccountInfoByUID, run through GetConnDataSetCI.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccountInfoByUID(int trialBalanceIntID, int accountintid)
        {
            try
            {
                return GetConnDataSetCI(ChartOfAccountsQuery.GetAccountInfoByUID(trialBalanceIntID, accountintid));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// The GUID is passed as a string to ImportConversionWizardQuery, which builds the SQL
        /// text.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectJEDetailAllbyGUID(int trialBalanceIntID, string JournalEntryGUID)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectJEDetailAllbyGUID(trialBalanceIntID, JournalEntryGUID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// All seven strings, including both connection strings and the create and run query texts,
        /// pass untouched to DataManager. This class does not interpret any of them.
        /// </summary>
        [ComVisible(true)]
        public void BulkInsertFromAccess(string Accessfilepath, string AccessConnStr, string sqlConnectionString,
            string Accessquery, string sqltempTable, string createTable, string runQuery)
        {
            try
            {
                DataManager.BulkInsertFromAccess(Accessfilepath, AccessConnStr, sqlConnectionString,
            Accessquery, sqltempTable, createTable, runQuery);
            }
            catch (Exception ex) { throw; }
        }

        
        /// <summary>
        /// Same argument list as InsertJournalEntryHeader, but forwarded to DataManager's Single
        /// variant. The result is returned as a string via Convert.ToString.
        /// </summary>
        [ComVisible(true)]
        public string InsertJournalEntryHeaderSingle(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID,
           int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg,
           string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note)
        {
            try
            {
                return Convert.ToString(DataManager.InsertJournalEntryHeaderSingle(trialBalanceIntId, PeriodTypeIntID, JournalEntryTypeIntID,
                 PeriodIntNo, JournalEntryNo, Description, WorkpaperReference, RecurringOnRollforwardFlg,
                 ReversingOnRollforwardFlg, EmptyRecurringOnRollForwardFlg, Note));
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Like InsertWriteUPJournalEntry, with an extra trailing JournalEntryCharNo, and sent to
        /// the Single variant. Amount remains a double.
        /// </summary>
        [ComVisible(true)]
        public string InsertWriteUPJournalEntrySingle(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID,
             int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note,string JournalEntryCharNo)
        {
            try
            {
                return Convert.ToString(DataManager.InsertWriteUPJournalEntrySingle(trialBalanceIntId, WriteUpJournalTypeIntID, PeriodTypeIntID,
                 PeriodIntNo, AccountIntID, Description, TransactionDT, Amount, WorkpaperReference, Note,JournalEntryCharNo));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Each value arrives with its own string flag (for example description with
        /// descriptionChgFlg). The pairs are forwarded in the same interleaved order, so every flag
        /// must follow its value. Amount passes as a double without decimal conversion.
        /// </summary>
        [ComVisible(true)]
        public int UpdateWriteUPJournalEntrySingle(int trialBalanceIntId,string journalEntryGUID,
            int journalEntryTypeIntID,string journalEntryTypeIntIDChgFlg,string journalEntryCharNo,
            string journalEntryCharNoChgFlg,int accountIntID,string accountIntIDChgFlg,
            string description,string descriptionChgFlg,DateTime transactionDt,string transactionDtChgFlg,
            double amount,string amountChgFlg)
        {
            try
            {
                return DataManager.UpdateWriteUPJournalEntrySingle(trialBalanceIntId, journalEntryGUID,
             journalEntryTypeIntID, journalEntryTypeIntIDChgFlg, journalEntryCharNo, journalEntryCharNoChgFlg, accountIntID,
             accountIntIDChgFlg, description, descriptionChgFlg, transactionDt, transactionDtChgFlg, amount, amountChgFlg);
            }
            catch (Exception ex) { throw; } 
        }

        /// <summary>
        /// Thirteen arguments forwarded positionally, with DataManager's int result returned. The
        /// three trailing flags are strings passed through unchecked.
        /// </summary>
        [ComVisible(true)]
        public int ConsolidateImportSubsidiaryTB(int trialBalanceIntId, int subsidiaryTrialBalanceIntId, string subsidiaryTrialBalanceDBName,
           int subsidiaryBalanceTypeIntIDInSourceTB, int subsidiaryMappingIntIDInConsolidateTB, int maxPriorPeriodNo,
           int consolidateGroupingListIntID, int subsidiaryGroupingListIntID, int consolidationBasedOnOption, int bookedBalanceMappingIntIDInSourceTB,
           string overwriteTB, string importBookedBalanceFlg, string reconsolidationFlg)
        {
            try
            {
                return DataManager.ConsolidateImportSubsidiaryTB(trialBalanceIntId, subsidiaryTrialBalanceIntId, subsidiaryTrialBalanceDBName,
             subsidiaryBalanceTypeIntIDInSourceTB, subsidiaryMappingIntIDInConsolidateTB, maxPriorPeriodNo,
             consolidateGroupingListIntID, subsidiaryGroupingListIntID, consolidationBasedOnOption, bookedBalanceMappingIntIDInSourceTB,
             overwriteTB, importBookedBalanceFlg, reconsolidationFlg);
            }
            catch (Exception ex) { throw; }
        }
        
        [ComVisible(true)]
        public int InsertAndGetAccountClassNextUID(string StoredProcedureName,int Param1, string Param2, string Param3, int Param4, int Param5, int Param6)
        {
            try
            {
                return DataManager.GetRecordsetSetFromStoredProcADODB(StoredProcedureName, "@i_iTrialBalanceIntID", "@i_sAbbreviation",
              "@i_sDescription",  "@i_iAccountTypeIntId", "@i_iSequence", "@o_iAccountClassIntID",Param1,  Param2,
             Param3, Param4, Param5, Param6);
            }
            catch (Exception ex) { throw; }
        }

        [ComVisible(true)]
        public int InsertAndGetRatioClassNextUID(string StoredProcedureName,int Param1, string Param2, string Param3, int Param4, int Param5)
        {
            try
            {
                return DataManager.GetRecordsetSetFromStoredProcADODB(StoredProcedureName, "@i_iTrialBalanceIntID", "@i_sAbbreviation",
              "@i_sDescription", "@i_iAccountClassIntId", "@o_iRatioClassIntId", Param1,  Param2,
              Param3, Param4, Param5);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// GroupinglistOptionsQuery builds the SQL for the given trial balance, and
        /// GetConnDataSetCI runs it.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingList(int trialbalanceid)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingList(trialbalanceid));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Both ids go to AccountGroupingQuery.getGroupsSubgroups, and the resulting recordset is
        /// returned as-is.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset getGroupsSubgroups(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                return GetConnDataSetCI(AccountGroupingQuery.getGroupsSubgroups(trialBalanceIntID,groupingListIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// SQL comes from AccountClassificationsQuery, and the recordset is returned without
        /// filtering.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset AccountTypeSelAll(int trialbalanceid)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.AccountTypeSelAll(trialbalanceid));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Same route as AccountTypeSelAll, with a different AccountClassificationsQuery builder.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset AccountClassSelAbbrevbySequence(int trialbalanceid)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelAbbrevbySequence(trialbalanceid));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The recordset comes from AccountClassificationsQuery.AccountRatioClassJoinSelbyAbbrev
        /// and is passed back as-is.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset AccountRatioClassJoinSelbyAbbrev(int trialbalanceid)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.AccountRatioClassJoinSelbyAbbrev(trialbalanceid));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// AccountClassificationsQuery builds the SQL, and GetConnDataSetCI runs and traces it.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset AccountClassAccountTypeJoinSelNoMEM(int trialbalanceid)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.AccountClassAccountTypeJoinSelNoMEM(trialbalanceid));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Reads the Count column of the recordset's current row, which is the first row after the
        /// query, and parses its text as an int: "3" gives 1 and "0" gives 0. A DBNull value turns
        /// into an empty string that int.Parse rejects with FormatException.
        /// </summary>
        [ComVisible(true)]
        public int IsAnyUSTaxExist(int TrialBalanceIntID)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = GetConnDataSetCI(GroupinglistOptionsQuery.IsAnyUSTaxExist(TrialBalanceIntID));
                if (int.Parse(rs.Fields["Count"].Value.ToString()) > 0)
                {
                    return 1;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Returns 1 when RecordCount is positive and 0 otherwise. ADO reports -1 when the cursor
        /// cannot count its records, and that case also yields 0 here.
        /// </summary>
        [ComVisible(true)]
        public int HasDuplicateGrouping(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();

                rs = GetConnDataSetCI(BaseQuery.HasDuplicateGrouping(trialBalanceIntID, groupingListIntID));
                if (rs.RecordCount > 0) return 1; else return 0;
            }
            catch (Exception ex) { throw; }
        }
        
        [ComVisible(true)]
        public int GetColumnPeriodIntNo(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();

                // The integers are joined with their default ToString, so a negative id such as -1
                // appears in the command text with its minus sign.
                rs = this.GetConnDataSetCI("EXEC USP_TB_Bin_GetColumnPeriodIntNo @i_iTrialBalanceIntID = " + trialBalanceIntID +
                                          ", @i_iBalanceTypePeriodMappingIntID = " + balanceTypePeriodMappingIntID);

                // A DBNull in PeriodIntNo becomes an empty string, and int.Parse then throws
                // FormatException out to the caller.
                return int.Parse(rs.Fields["PeriodIntNo"].Value.ToString());
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Shares its SQL with IsBegColumnHidden, which reads the Type column from the same kind of
        /// result.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetTbType(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(BaseQuery.GetTbType(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }            
        }

        /// <summary>
        /// Returns false when the Type column parses to 1 or 2, and true for any other number, so
        /// Type 3 gives true. A non-numeric or DBNull value makes int.Parse throw FormatException.
        /// </summary>
        [ComVisible(true)]
        public bool IsBegColumnHidden(int trialBalanceIntID)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();

                rs = GetConnDataSetCI(BaseQuery.GetTbType(trialBalanceIntID));
                if (int.Parse(rs.Fields["Type"].Value.ToString()) == 1 || int.Parse(rs.Fields["Type"].Value.ToString()) == 2)
                    return false;
                else
                    return true;
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Returns 0 when M3IntStatus is null or DBNull, and the parsed int otherwise, so "2"
        /// returns 2. Comparing with DBNull.Value by reference works because DBNull has a single
        /// instance.
        /// </summary>
        [ComVisible(true)]
        public int GetM3Status(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();

                rs = GetConnDataSetCI(BaseQuery.GetM3Status(trialBalanceIntID, groupingListIntID));
                return rs.Fields["M3IntStatus"].Value == null || rs.Fields["M3IntStatus"].Value == System.DBNull.Value ?
                               0 : int.Parse(rs.Fields["M3IntStatus"].Value.ToString());
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// BaseQuery.GetVendorYear builds the SQL, and the recordset is returned unchanged.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetVendorYear(int trialBalanceIntID, int groupingListIntID)
        {
            try
            {
                return GetConnDataSetCI(BaseQuery.GetVendorYear(trialBalanceIntID, groupingListIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Looks up through GroupinglistOptionsQuery.SelectGrpNameByID using both ids.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectGrpNameByID(int TrialBalanceIntID, int GroupingListIntID)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectGrpNameByID(TrialBalanceIntID, GroupingListIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// The reverse lookup: the name string goes to GroupinglistOptionsQuery, which builds the
        /// SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectIdByGrpName(int TrialBalanceIntID, string glName)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectIdByGrpName(TrialBalanceIntID, glName));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// String-valued overload. The field and table names are handed to the query builder, which
        /// places them in the SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, string fieldValue)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectCountTableName(trialBalanceIntID, fieldName, tableName, fieldValue));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Integer-valued overload of the same lookup. The static type of fieldValue decides which
        /// builder overload runs.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, int fieldValue)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectCountTableName(trialBalanceIntID, fieldName, tableName, fieldValue));
            }
            catch (Exception ex) { throw; }
        } 

        /// <summary>
        /// Forwards both ids to GroupinglistOptionsQuery.SelectAllGroupingByUID.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByUID(int trialBalanceIntID, int groupingIntID)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByUID(trialBalanceIntID,groupingIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Filters by the first-level index only, through ImportConversionWizardQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByIDFirstLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllGroupingByIDFirstLevelIndex(trialBalanceIntID, groupingListIntID, FirstLevelIndex));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Filters by both level indexes through ImportConversionWizardQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByIDFirstLevelSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex, string SecondLevelIndex)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllGroupingByIDFirstLevelSecondLevelIndex(trialBalanceIntID, groupingListIntID, FirstLevelIndex, SecondLevelIndex));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Filters by the second-level index only.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByIDSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string SecondLevelIndex)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllGroupingByIDSecondLevelIndex(trialBalanceIntID, groupingListIntID, SecondLevelIndex));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Unlike SelectAllGroupingByUID, this uses GroupinglistOptionsQuery.SelectAllGroupingByID.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByID(int trialBalanceIntID, int groupingIntID)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByID(trialBalanceIntID, groupingIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Returns the recordset built from GroupinglistOptionsQuery.SelectAllAccountLinksByID.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllAccountLinksByID(int trialBalanceIntID, int groupingIntID)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllAccountLinksByID(trialBalanceIntID, groupingIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Takes account and grouping ids; the SQL comes from ImportConversionWizardQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllMapAccountGroupingByAccountIDGroupingID(int TrialBalanceIntId, int AccountIntID, int GroupingIntId)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllMapAccountGroupingByAccountIDGroupingID(TrialBalanceIntId, AccountIntID, GroupingIntId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Same as above, but keyed by grouping list id instead of grouping id.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectGroupingMapAccountGroupingByAccountIDGroupingListID(int TrialBalanceIntId, int AccountIntID, int GroupingListIntId)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectGroupingMapAccountGroupingByAccountIDGroupingListID(TrialBalanceIntId, AccountIntID, GroupingListIntId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Uses AccountClassificationsQuery.AccountClassSelbyAbbrev, the same SQL that
        /// IsDuplicateClassAbbrev reduces to a bool.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAccClassByAbbrev(int TrialBalanceIntId, string Abbreviation)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelbyAbbrev(TrialBalanceIntId, Abbreviation));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// True when the description query gives a positive RecordCount. A RecordCount of -1 gives
        /// false.
        /// </summary>
        [ComVisible(true)]
        public bool IsDuplicateClassDesc(int trialBalanceId, string Description)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelbyDescription(trialBalanceId, Description));
                if (rs.RecordCount > 0) return true; else return false;
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Runs the same query as SelectAccClassByAbbrev and reports only whether RecordCount is
        /// positive.
        /// </summary>
        [ComVisible(true)]
        public bool IsDuplicateClassAbbrev(int TrialBalanceId, string Abbreviation)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelbyAbbrev(TrialBalanceId, Abbreviation));
                if (rs.RecordCount > 0) return true; else return false;
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// True when RatioClassSelbyAccountClassId yields a positive RecordCount for the given
        /// class id.
        /// </summary>
        [ComVisible(true)]
        public bool IsClassHasRatio(int TrialBalanceId, int AccountClassIntId)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyAccountClassId(TrialBalanceId, AccountClassIntId));
                if (rs.RecordCount > 0) return true; else return false;
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Uses RatioClassSelbyAbbrev, the same query that IsDuplicateRatioAbbrev turns into a
        /// bool.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectRatioClassByAbbrev(int TrialBalanceIntId, string Abbreviation)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyAbbrev(TrialBalanceIntId, Abbreviation));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Same query as SelectRatioClassByAbbrev, reduced to true or false by RecordCount.
        /// </summary>
        [ComVisible(true)]
        public bool IsDuplicateRatioAbbrev(int TrialBalanceId, string Abbreviation)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyAbbrev(TrialBalanceId, Abbreviation));
                if (rs.RecordCount > 0) return true; else return false;
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Description counterpart of IsDuplicateRatioAbbrev, with the same RecordCount rule.
        /// </summary>
        [ComVisible(true)]
        public bool IsDuplicateRatioDesc(int TrialBalanceId, string Description)
        {
            try
            {
                ADODB.Recordset rs = new Recordset();
                rs = GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelbyDescription(TrialBalanceId, Description));
                if (rs.RecordCount > 0) return true; else return false;
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// SQL from ChartOfAccountsQuery.SelectAllAccountsList, returned as the raw recordset.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllAccountsList(int trialbalanceid)
        {
            try
            {
                return GetConnDataSetCI(ChartOfAccountsQuery.SelectAllAccountsList(trialbalanceid));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The account number is passed as a string to ImportConversionWizardQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllAccountByAccountCharNo(int TrialBalanceIntId, string AccountCharNo)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllAccountByAccountCharNo(TrialBalanceIntId, AccountCharNo));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// The rounding flag is a string passed to the query builder unchanged.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllAccountByRounding(int TrialBalanceIntId, string RoundingFlag)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectAllAccountByRounding(TrialBalanceIntId, RoundingFlag));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// iSelectedColumnsID is passed with the trial balance id to ChartOfAccountsQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllChartOfAccountsList(int trialbalanceid, int iSelectedColumnsID)
        {
            try
            {
                return GetConnDataSetCI(ChartOfAccountsQuery.SelectAllChartOfAccountsList(trialbalanceid, iSelectedColumnsID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The only read here without a trial balance argument; the builder takes no parameters.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllTBTypeList()
        {
            try
            {
                return GetConnDataSetCI(ChartOfAccountsQuery.SelectAllTBTypeList());
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// SQL comes from CreateTBReportQuery, keyed by the trial balance id only.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllLeadsheetFormatList(int TrialBalanceId)
        {
            try
            {
                return GetConnDataSetCI(CreateTBReportQuery.SelectAllLeadsheetFormatList(TrialBalanceId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// GroupIndexId goes with the trial balance id to CreateTBReportQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectLeadsheetGroupsList(int TrialBalanceId, int GroupIndexId)
        {
            try
            {
                return GetConnDataSetCI(CreateTBReportQuery.SelectLeadsheetGroupsList(TrialBalanceId, GroupIndexId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Five arguments, including the glSign string, shape the SQL built by
        /// ColumnsQuery.GetColumnsByTypeId.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsByTypeID(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int catId1, int catId2, string glSign)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsByTypeId(trialBalanceIntID, balanceTypePeriodMappingIntID, catId1, catId2, glSign));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Returns the recordset from ColumnsQuery.GetViewList for the trial balance.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetViewList(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetViewList(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Single-view lookup by id through ColumnsQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetViewListByUID(int trialBalanceIntID, int viewIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetViewListByUID(trialBalanceIntID, viewIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Lookup by view name; the string is handed to ColumnsQuery unchanged.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetViewListByName(int trialBalanceIntID, string name)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetViewListByName(trialBalanceIntID, name));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Columns for one view, built by ColumnsQuery.GetViewColumnByViewID.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetViewColumnByViewID(int trialBalanceIntID, int viewID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetViewColumnByViewID(trialBalanceIntID, viewID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// ColumnsQuery.GetColumnsNameByUid builds the SQL from both ids.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsNameByUid(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsNameByUid(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The table name and name strings are passed to ColumnsQuery with the mapping id.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsCountByName(int trialBalanceIntID, string tableName, string name, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsCountByName(trialBalanceIntID, tableName, name, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Three ids go to ColumnsQuery.GetColumnsViewList.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsViewList(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int viewID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsViewList(trialBalanceIntID, balanceTypePeriodMappingIntID, viewID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The table name and value strings are handed to ColumnsQuery.GetColumnsPP.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsPP(int trialBalanceIntID, string tableName, string tableValue, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsPP(trialBalanceIntID, tableName, tableValue, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// The formula string and column number go to ColumnsQuery along with the view id.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetWpRefUIDLinkColumn(int trialBalanceIntID, int viewIntID, int currentColumn, string formula)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetWpRefUIDLinkColumn(trialBalanceIntID, viewIntID, currentColumn, formula));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Overload with a formula argument; the two-argument form below leaves it out.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetWpRefUID(int trialBalanceIntID, int currentColumn, string formula)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetWpRefUID(trialBalanceIntID, currentColumn, formula));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Overload without a formula, bound to the two-argument ColumnsQuery builder.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetWpRefUID(int trialBalanceIntID, int currentColumn)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetWpRefUID(trialBalanceIntID, currentColumn));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Same inputs as the formula overload of GetWpRefUID, but built by GetWpRefUIDAbbrev.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetWpRefUIDAbbrev(int trialBalanceIntID, int currentColumn, string formula)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetWpRefUIDAbbrev(trialBalanceIntID, currentColumn, formula));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// ColumnsQuery.GetWpRefFormula receives the view id and current column.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetWpRefFormula(int trialBalanceIntID, int viewID, int currentColumn)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetWpRefFormula(trialBalanceIntID, viewID, currentColumn));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Goes straight to DataManager rather than through GetConnDataSetCI, so it gets neither
        /// the timer nor exception tracing. The three strings are forwarded as given.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset RSSEEK(string sTableName, string sFieldNames, string sFieldValues)
        {
            try
            {
                return DataManager.RSSEEK(sTableName, sFieldNames, sFieldValues);
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// SQL comes from AdvancedAccountGroupingQuery for the grouping list id.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GroupingListM3StatusbyGLID(int trialbalanceid, int GroupingListIntID)
        {
            try
            {
                return GetConnDataSetCI(AdvancedAccountGroupingQuery.GroupingListM3StatusbyGLID(trialbalanceid, GroupingListIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// The abbreviation string goes to AdvancedAccountGroupingQuery unchanged.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset RatioClassAbbrevNameJoinbyRatioClassIntID(int trialbalanceid, string Abbreviation)
        {
            try
            {
                return GetConnDataSetCI(AdvancedAccountGroupingQuery.RatioClassAbbrevNameJoinbyRatioClassIntID(trialbalanceid, Abbreviation));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Both ids go to AdvancedAccountGroupingQuery.SelectRootNameRatioAccountGroupingByUID.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectRootNameRatioAccountGroupingByUID(int trialBalanceIntID, int groupingIntID)
        {
            try
            {
                return GetConnDataSetCI(AdvancedAccountGroupingQuery.SelectRootNameRatioAccountGroupingByUID(trialBalanceIntID, groupingIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The sign, field name and startPos arguments only shape the SQL built by
        /// ColumnsQuery.GetUniqueVariance.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetUniqueVariance(int trialBalanceIntID, int viewIntID, string sign, string fieldName, int startPos)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetUniqueVariance(trialBalanceIntID, viewIntID, sign, fieldName, startPos));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Recordset from ColumnsQuery.GetColumnsByUID, keyed by the mapping id.
        /// </summary>
        [ComVisible(true)] 
        public ADODB.Recordset GetColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsByUID(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Same keys as GetColumnsByUID, with a different ColumnsQuery builder.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConsolidatedColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetConsolidatedColumnsByUID(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Same keys again, built by GetCurrentColumnsByUID.
        /// </summary>
        [ComVisible(true)] 
        public ADODB.Recordset GetCurrentColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetCurrentColumnsByUID(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Keyed by balance type id rather than mapping id.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetPPColumnsByType(int trialBalanceIntID, int balanceTypeIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetPPColumnsByType(trialBalanceIntID, balanceTypeIntID));
            }
            catch (Exception ex) { throw; }  
        }
        
        /// <summary>
        /// SQL from ConsolidationQuery.GetAllConsAccount for the trial balance.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAllConsAccount(int trialBalanceIntId)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.GetAllConsAccount(trialBalanceIntId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// ColumnsQuery builds the SQL, and the recordset is returned as-is.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetDistinctBalanceTypePeriodMappings(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetDistinctBalanceTypePeriodMappings(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// ColumnsQuery.GetConfigHeadingBalanceColumns supplies the SQL text.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConfigHeadingBalanceColumns(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetConfigHeadingBalanceColumns(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The journal entry type id goes with the trial balance id to ImportConversionWizardQuery.
        /// </summary>
        [ComVisible(true)]     
        public ADODB.Recordset SelectJESummaryJEDetailAllbyJEType(int TrialBalanceIntId, int JournalEntryTypeIntID)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectJESummaryJEDetailAllbyJEType(TrialBalanceIntId, JournalEntryTypeIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Adds the account id to the journal-type filter of the method above.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectBalanceJESummaryDetailByJETypeAccountID(int TrialBalanceIntId, int JournalEntryTypeIntID, int AccountIntId)
        {
            try
            {
                return GetConnDataSetCI(ImportConversionWizardQuery.SelectBalanceJESummaryDetailByJETypeAccountID(TrialBalanceIntId, JournalEntryTypeIntID, AccountIntId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Recordset from ColumnsQuery.GetBalanceColumns, unfiltered here.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetBalanceColumns(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetBalanceColumns(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// AccountClassificationsQuery.RatioClassSelAll builds the SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset RatioClassSelAll(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.RatioClassSelAll(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// AccountClassificationsQuery.AccountClassSelAll builds the SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset AccountClassSelAll(int trialBalanceIntID)
        {
            try
            {
                return GetConnDataSetCI(AccountClassificationsQuery.AccountClassSelAll(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// The balance type id and prior period number go to ColumnsQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnsByBalancetypePP(int trialBalanceIntID, int balanceTypeIntID, int priorPeriodNo)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnsByBalancetypePP(trialBalanceIntID, balanceTypeIntID, priorPeriodNo));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// ColumnsQuery.GetColumnPPStart receives both ids.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetColumnPPStart(int trialBalanceIntID, int balanceTypePeriodMappingIntID)
        {
            try
            {
                return GetConnDataSetCI(ColumnsQuery.GetColumnPPStart(trialBalanceIntID, balanceTypePeriodMappingIntID));
            }
            catch (Exception ex) { throw; }
        }
       
        /// <summary>
        /// Five arguments, including both level index strings, go to TbLinkQuery.GetSequenceNumber.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetSequenceNumber(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, int groupingLevel, string secondLevelIndex)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetSequenceNumber(trialBalanceIntID, groupingListIntID, firstLevelIndex, groupingLevel, secondLevelIndex));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The bounds, ordering and sign arrive as strings and are handed to TbLinkQuery with the
        /// field and table names.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetTableInfoByBound(int trialBalanceIntID, string fieldName, string tableName,
            string lowerBound, string upperBound, string orderBy, string sign)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetTableInfoByBound(trialBalanceIntID, fieldName, tableName, lowerBound, upperBound, orderBy, sign));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Integer bounds version: lowerBound and upperBound are ints here, unlike
        /// GetTableInfoByBound.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetGroupingInfoByBoundSeq(int trialBalanceIntID, int groupingListIntID, 
            int groupingLevel, int lowerBound, int upperBound)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetGroupingInfoByBoundSeq(trialBalanceIntID, groupingListIntID, groupingLevel,  lowerBound,  upperBound));
            }
            catch (Exception ex) { throw; }
        }

                /// <summary>
                /// Takes two string bound pairs, R1 and R2, forwarded in that order to TbLinkQuery.
                /// </summary>
                [ComVisible(true)]
        public ADODB.Recordset GetGroupingInfoByBoundLevel(int trialBalanceIntID, int groupingListIntID,
                        int groupingLevel, string lowerBoundR1, string upperBoundR1, string lowerBoundR2, string upperBoundR2)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetGroupingInfoByBoundLevel(trialBalanceIntID, groupingListIntID, groupingLevel, lowerBoundR1, upperBoundR1, lowerBoundR2, upperBoundR2));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Both level index strings go to GroupinglistOptionsQuery.SelectAllGroupingByLevel.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByLevel(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string secondLevelIndex)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByLevel(trialBalanceIntID, groupingListIntID, firstLevelIndex, secondLevelIndex));
            }
            catch (Exception ex) { throw; }
        }

        
        /// <summary>
        /// Two pairs of level indexes, the second pair suffixed 2, forwarded in declared order.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetGroupSubgroupByBoundSeq(int trialBalanceIntID, int groupingListIntID,
             int groupingLevel, string firstLevelIndex, string secondLevelIndex,
             string firstLevelIndex2, string secondLevelIndex2)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetGroupSubgroupByBoundSeq(trialBalanceIntID, groupingListIntID, groupingLevel, firstLevelIndex, secondLevelIndex, firstLevelIndex2, secondLevelIndex2));
            }
            catch (Exception ex) { throw; }
        }
        
        [ComVisible(true)]
        public ADODB.Recordset GetAccountBalanceAmount(int trialBalanceIntID, int accountIntID, int balanceTypePeriodMappingIntID, int type)
        {
            try
            {
                return GetConnDataSetCI("exec USP_TB_Bin_GetAccountBalanceAmount @i_iTrialBalanceIntID = " + trialBalanceIntID + " ," +
                                   "@i_iAccountIntID = "+accountIntID+" ,@i_iBalanceTypePeriodMappingIntID = "+balanceTypePeriodMappingIntID+" ," +
                                  "@i_iTrialBalanceTypeIntID = "+type);
            }
             catch (Exception ex) { throw; }   
        }

        /// <summary>
        /// SQL from TbLinkQuery.GetTbLinkJeDetail for the given detail id.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetTbLinkJeDetail(int trialBalanceIntID, int journalEntryDetailIntID)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetTbLinkJeDetail(trialBalanceIntID,  journalEntryDetailIntID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// fundLevel and fundID default to null, so .NET callers may omit them. The nulls are then
        /// passed on to TbLinkQuery, which decides how they affect the SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailAccountType(int trialBalanceIntID, int groupingListIntID, string name,
            string fundLevel = null, string fundID = null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccountType(trialBalanceIntID, groupingListIntID, name,fundLevel,fundID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Same optional fund arguments as GetAccDetailAccountType; the abbreviation selects the
        /// class.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailAccountClass(int trialBalanceIntID, int groupingListIntID, string Abbreviation,
            string fundLevel =null, string fundID =null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccountClass(trialBalanceIntID, groupingListIntID, Abbreviation,fundLevel,fundID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Ratio class counterpart, with the same null defaults for the fund arguments.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailRatioClass(int trialBalanceIntID, int groupingListIntID, string Abbreviation,
            string fundLevel = null, string fundID = null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailRatioClass(trialBalanceIntID, groupingListIntID, Abbreviation,fundLevel,fundID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The include int and the sequence bounds (as strings) are forwarded with the optional
        /// fund arguments.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailGroup(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex,
         string lowerSeqNum, string upperSeqNum, int include,
         string fundLevel = null, string fundID = null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailGroup(trialBalanceIntID, groupingListIntID, firstLevelIndex,
                    lowerSeqNum, upperSeqNum, include, fundLevel, fundID));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Adds secondLevelIndex to the inputs of GetAccDetailGroup; the order is kept when
        /// forwarding.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailSubGroup(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex,
            string secondLevelIndex, string lowerSeqNum, string upperSeqNum, int include,
            string fundLevel =null, string fundID =null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailSubGroup(trialBalanceIntID, groupingListIntID, firstLevelIndex,
                 secondLevelIndex, lowerSeqNum, upperSeqNum, include, fundLevel, fundID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Takes no grouping list id; the account number and bounds go to TbLinkQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailAccount(int trialBalanceIntID, string accountCharNo, string lowerBound,
            string upperBound, int include,
            string fundLevel =null, string fundID =null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccount(trialBalanceIntID, accountCharNo,
                lowerBound, upperBound, include, fundLevel, fundID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Like GetAccDetailAccount, but keyed by firstLevelIndex instead of account number.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccDetailAccountLevel(int trialBalanceIntID, string firstLevelIndex, string lowerBound,
            string upperBound, int include,
            string fundLevel =null, string fundID =null)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccDetailAccountLevel(trialBalanceIntID, firstLevelIndex,
                lowerBound, upperBound, include, fundLevel, fundID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// SQL comes from TbLinkQuery.GetTrialBalanceLinkFormula.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetTrialBalanceLinkFormula(int trialBalanceIntID)
        {
            try
            {
                return this.GetConnDataSetCI(TbLinkQuery.GetTrialBalanceLinkFormula(trialBalanceIntID));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Forwards the name, description and formula to DataManager and returns its int result.
        /// </summary>
        [ComVisible(true)]
        public int InsertTrialBalanceLinkFormula(int trialBalanceIntId, string name,
            string description, string formula)
        {
            try
            {
                return DataManager.InsertTrialBalanceLinkFormula(trialBalanceIntId, name, description, formula);
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Builds its SQL with TbLinkQuery.GetAccountInfoByBoundHappy, forwarding all six arguments
        /// in order.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccountInfoByBound(int trialBalanceIntID, string balanceName, string tableName,
            int periodIntNo, string lowerBound, string upperBound)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccountInfoByBoundHappy(trialBalanceIntID, balanceName, 
                    tableName, periodIntNo, lowerBound, upperBound));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The string bounds and the mapping id go to TbLinkQuery.GetAccountWpRefInfoByBound.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetAccountWpRefInfoByBound(int trialBalanceIntID, int balanceTypePeriodMappingIntID,
            string lowerBound, string upperBound)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetAccountWpRefInfoByBound(trialBalanceIntID, balanceTypePeriodMappingIntID,lowerBound, upperBound));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The bool include is handed to TbLinkQuery along with the three ids, and that builder
        /// decides its effect on the SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetJournalEntryHeaderByJEUID(int trialBalanceIntID, int journalEntryDetailIntID, int journalEntryTypeIntID, bool include)
        {
            try
            {
                return GetConnDataSetCI(TbLinkQuery.GetJournalEntryHeaderByJEUID(trialBalanceIntID, journalEntryDetailIntID, journalEntryTypeIntID, include));
            }
            catch (Exception ex) { throw; }
        }

        
        /// <summary>
        /// Uses ConsolidationQuery.GetSubsidiaryTrialBalances; orderBy is an int passed to that
        /// builder.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset ReadTBCollection(int trialBalanceIntId, int orderBy)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.GetSubsidiaryTrialBalances(trialBalanceIntId, orderBy));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// SQL from ConsolidationQuery.SelectConsRndNearest for the trial balance.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectConsRndNearest(int trialBalanceIntId)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.SelectConsRndNearest(trialBalanceIntId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// The subsidiary GUID string goes to ConsolidationQuery unchanged.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConsbySubGuid(int trialBalanceIntId, string SubsidiaryDocGuid)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.GetConsbySubGuid(trialBalanceIntId, SubsidiaryDocGuid));
            }
            catch (Exception ex) { throw; }
        }
       
        
        /// <summary>
        /// Returns a .NET DataSet instead of a Recordset. OleDbDataAdapter.Fill copies the rows of
        /// the ADODB recordset from GetConnDataSetCI into a table named "Table" inside a new
        /// DataSet.
        /// </summary>
        [ComVisible(true)]
        public System.Data.DataSet SelectDistinctBalanceColumns(int trialBalanceIntID, int start)
        {
            try
            {
                System.Data.DataSet ds = new System.Data.DataSet();
                // The adapter needs no select command or connection, because this Fill overload
                // reads from the supplied recordset object.
                new System.Data.OleDb.OleDbDataAdapter().Fill(ds, GetConnDataSetCI(ColumnsQuery.SelectDistinctBalanceColumns(trialBalanceIntID, start)), "Table");
                return ds;
            }
            catch (Exception ex) { throw; }
        }


        /// <summary>
        /// SQL from ConsolidationQuery.GetConsCurColumns, returned as the raw recordset.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConsCurColumns(int trialBalanceIntId)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.GetConsCurColumns(trialBalanceIntId));
            }
            catch (Exception ex) { throw; }
        }

        /// <summary>
        /// Uses ConsolidationQuery.GetSubisidiarySourceColumns to build its SQL.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetSysCurColumns(int trialBalanceIntId)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.GetSubisidiarySourceColumns(trialBalanceIntId));
            }
            catch (Exception ex) { throw; }
        }        
       
        /// <summary>
        /// The balance type id goes with the trial balance id to ConsolidationQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset GetConsColumnsPP(int trialBalanceIntId, int balanceTypeIntID)
        {
            try
            {
                return GetConnDataSetCI(ConsolidationQuery.GetConsColumnsPP(trialBalanceIntId, balanceTypeIntID));
            }
            catch (Exception ex) { throw; }
        }
      
        /// <summary>
        /// Filters the grouping list by groupingLevel through GroupinglistOptionsQuery.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset SelectAllGroupingByIDGrpLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel)
        {
            try
            {
                return GetConnDataSetCI(GroupinglistOptionsQuery.SelectAllGroupingByIDGrpLevel(trialBalanceIntID, groupingListIntID, groupingLevel));
            }
            catch (Exception ex) { throw; }
        }
        
        /// <summary>
        /// Returns the raw recordset from BaseQuery.IsBDetail rather than a bool, leaving the
        /// interpretation of its rows to the caller.
        /// </summary>
        [ComVisible(true)]
        public ADODB.Recordset IsBDetail(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex)
        {
            try
            {
                return GetConnDataSetCI(BaseQuery.IsBDetail(trialBalanceIntID, groupingListIntID, firstLevelIndex));
            }
            catch (Exception ex) { throw; }
        }
         
       #endregion

    }
}
