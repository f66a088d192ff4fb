/*
 * Exposes database access to callers, COM included, by passing each request on to DB manager
 * objects and returning ADORecordSetHelper results or integer values unchanged. Calls split into
 * two paths: SetConnAttribute, ConnOpen, ConnClose and GetConnDataSet each build a new DBManager3
 * for a single call, while the CI methods, the stored-procedure helpers and the Insert methods all
 * go through the one DBManager held in DataManager. That DBManager instance is the only state
 * those methods share inside this class. Every method rethrows any exception with a bare throw, so
 * callers get the original exception and stack trace.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Galdalin.TrialBalance.DAL.ADO;
using Galdalin.CommonLibrary.Tracing;
using UpgradeHelpers.VB6.DB.ADO;
using Galdalin.TrialBalance.DAL.AdoTemp;

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    public partial class AccessDataLayer : IAccessDataLayer
    {
        /// <summary>
        /// Created once in the constructor and reused by every CI, stored-procedure and Insert
        /// method, so any connection set up through SetConnAttributeCI and ConnOpenCI stays on this
        /// one instance for the object's lifetime.
        /// </summary>
        private DBManager DataManager;

        /// <summary>
        /// Public fields read back by DBProvider and ConnectionString; the getters return whatever
        /// value was last assigned to them.
        /// </summary>
        public DataProviderType2 dataProviderType;
        public string strConnectionString;

        /// <summary>
        /// If building the DBManager fails, the exception propagates and no AccessDataLayer is
        /// produced, so DataManager is never null on a constructed object.
        /// </summary>
        public AccessDataLayer()
        {
            try
            {
                DataManager = new DBManager();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// ComVisible(false) hides this property from COM clients, so only .NET callers can read
        /// the stored connection string.
        /// </summary>
        [ComVisible(false)]
        public string ConnectionString
        {
            get
            {
                string result = null;
                try
                {
                    result = strConnectionString;
                }
                catch (Exception ex)
                {
                    throw;
                }
                return result;
            }
        }

        /// <summary>
        /// Also hidden from COM; returns the stored dataProviderType as is, with its default enum
        /// value if nothing was assigned.
        /// </summary>
        [ComVisible(false)]
        public Galdalin.TrialBalance.DAL.ADO.DataProviderType2 DBProvider
        {
            get
            {
                Galdalin.TrialBalance.DAL.ADO.DataProviderType2 result = default(Galdalin.TrialBalance.DAL.ADO.DataProviderType2);
                try
                {
                    result = dataProviderType;
                }
                catch (Exception ex)
                {
                    throw;
                }
                return result;
            }
        }

        /// <summary>
        /// The int is cast straight to DataProviderType2 with no range check, so a number outside
        /// the enum's members still passes through to SetAttributeRtn.
        /// </summary>
        public void SetConnAttribute(int providerType, string connectionString)
        {
            try
            {
                // Each call builds a separate DBManager3 that is dropped right after, so if
                // ConnOpen and ConnClose depend on these settings, DBManager3 must hold them
                // somewhere other than the instance itself.
                new DBManager3().SetAttributeRtn((DataProviderType2)providerType, connectionString);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Configures the shared DataManager, which ConnOpenCI and the CI query methods then use
        /// through the same instance.
        /// </summary>
        public void SetConnAttributeCI(string Ad_ConnString, string Ad_User, string Ad_Pwd)
        {
            try
            {
                DataManager.SetAttributeCIRtn(Ad_ConnString, Ad_User, Ad_Pwd);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void ConnOpen()
        {
            try
            {
                // Like SetConnAttribute, this works on a new DBManager3 instance, not on
                // DataManager, so it has no effect on the CI connection.
                new DBManager3().OpenRtn();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void ConnClose()
        {
            try
            {
                new DBManager3().CloseRtn();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Opens the connection on the shared DataManager, the same instance that
        /// SetConnAttributeCI configured.
        /// </summary>
        public void ConnOpenCI()
        {
            try
            {
                DataManager.OpenCIRtn();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public void ConnCloseCI()
        {
            try
            {
                DataManager.CloseCIRtn();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Hidden from COM; reads the CI connection string back from the shared DataManager.
        /// </summary>
        [ComVisible(false)]
        public string GetConnectionStringCI()
        {
            string result = null;
            try
            {
                result = DataManager.ConnectionStringCI;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        public ADORecordSetHelper GetConnDataSetCI(string sqlString)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                // Logs each SP call
                GaldalinTrace.WriteFunctionCall(5u, sqlString, 0);

                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                // The helper built on the line above is replaced by the recordset that DataManager
                // returns, so the result is exactly what DataManager produced.
                recordSet = DataManager.GetRecordsetSetFromInlineQuery_StoredProcADODB(sqlString);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        public void ExecuteStoredProcedureADODB(string sqlString, string ParamName1, int iparamID1)
        {
            try
            {
                // Logs each SP call
                GaldalinTrace.WriteFunctionCall(sqlString, 0);

                // Trimming first makes the prefix check work on strings with leading spaces; a
                // null sqlString or ParamName1 throws NullReferenceException here or below, and
                // the catch rethrows it.
                sqlString = sqlString.Trim();
                
                // The check ignores case, so "EXEC Proc" or "Exec Proc" keeps its own prefix
                // instead of getting a second one.
                if(!sqlString.ToLower().StartsWith("exec"))
                {
                    sqlString = "exec " + sqlString;
                }
                
                if(!ParamName1.StartsWith("@"))
                {
                    ParamName1 = "@" + ParamName1;
                }
                
                // Example: sqlString " MyProc ", ParamName1 "Id", iparamID1 5 gives "exec MyProc
                // @Id=5" after trim, prefix and "@"; the value goes into the text as a literal
                // integer.
                sqlString = sqlString + " " + ParamName1 + "=" + iparamID1;

                DataManager.ExecuteQuery(sqlString);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the one-parameter overload, this one does no trimming, prefixing or logging here
        /// and passes all arguments straight to DataManager.
        /// </summary>
        public void ExecuteStoredProcedureADODB(string sqlString,
                                                string ParamName1,
                                                string PAramName2,
                                                int iparamID1, 
                                                int iParamID2)
        {
            try
            {
                DataManager.ExecuteStoredProcedureADODB(sqlString, ParamName1, PAramName2, 
                                                        iparamID1, iParamID2);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Passes two integer parameters to DataManager's stored-procedure overload; the other
        /// GetConnDataSetSP methods differ only in how many parameters they pass and of which type.
        /// </summary>
        public ADORecordSetHelper GetConnDataSetSPCI(string sqlString, int iparamID1, int iparamID2) 
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                recordSet = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, iparamID1, iparamID2);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Fields and Parameters are passed by ref, so if DataManager assigns new lists to them,
        /// the caller's variables point to those new lists after the call.
        /// </summary>
        public ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string StoredProcedureName,
                                                                    ref ArrayList Fields, ref ArrayList Parameters)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                recordSet = DataManager.GetRecordsetSetFromStoredProcADODB(StoredProcedureName, ref Fields, ref Parameters);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Calls the same three-string DataManager overload as GetConnDataSetSPStringTextCI, so the
        /// two methods behave the same.
        /// </summary>
        public ADORecordSetHelper GetConnDataSetSPStringCI(string sqlString, string sparamID1,
                                                                string sparamID2,string sparamID3)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                recordSet = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString,
                                                                    sparamID1, sparamID2,sparamID3);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Same path as GetConnDataSetSPCI but with three integer parameters.
        /// </summary>
        public ADORecordSetHelper GetConnDataSetSPCIGeneric(string sqlString, int iparamID1,
                                                                int iparamID2, int iparamID3)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                recordSet = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString,
                                                                    iparamID1, iparamID2,iparamID3);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        public ADORecordSetHelper GetConnDataSetSPStringTextCI(string sqlString, string sparamID1,
                                                                    string sparamID2, string sparamID3)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                recordSet = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, sparamID1, 
                                                                    sparamID2, sparamID3);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// Single-integer variant; unlike ExecuteStoredProcedureADODB, it builds no command text
        /// here and leaves that to DataManager.
        /// </summary>
        public ADORecordSetHelper GetConnDataSetSPCIOneParm(string sqlString, int iparamID1)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                recordSet = DataManager.GetRecordsetSetFromStoredProcADODB(sqlString, iparamID1);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        public ADORecordSetHelper GetConnDataSet(string sqlString)
        {
            ADORecordSetHelper result = default(ADORecordSetHelper);
            try
            {
                ADORecordSetHelper recordSet = new ADORecordSetHelper();
                // Goes through a new DBManager3, not the shared DataManager, so it uses the non-CI
                // connection path of SetConnAttribute and ConnOpen.
                recordSet = new DBManager3().GetDataSet(sqlString);
                result = recordSet;
            }
            catch (Exception ex)
            {
                throw;
            }
            return result;
        }

        /// <summary>
        /// The Insert methods pass every argument to DataManager in the same order and return its
        /// integer result unchanged.
        /// </summary>
        public int InsertGroupingList(int trialBalanceIntId, int taxVendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear) {
            try {
                return DataManager.InsertGroupingList(trialBalanceIntId, taxVendorTypeIntID, sName, taxEntityNumber, selectedGroupingListFlg, sequence, m3IntStatus, creationIntYear);
            } catch (Exception) {
                throw;
            }
        }

        public int InsertConsGroupingList(int trialBalanceIntId, int groupingListIntID, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear) {
            try {
                return DataManager.InsertConsGroupingList(trialBalanceIntId, groupingListIntID, vendorTypeIntID, sName, taxEntityNumber, selectedGroupingListFlg, sequence, m3IntStatus, creationIntYear);
            } catch (Exception) {
                throw;
            }
        }

        public int InsertBalanceTypePeriodMapping(int trialBalanceIntId, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula) {
            try {
                return DataManager.InsertBalanceTypePeriodMapping(trialBalanceIntId, ReferencedMappingIntID, balanceTypeIntID, priorPeriodNo, description, abbreviation, formula);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Like InsertBalanceTypePeriodMapping, but it also passes balanceTypePeriodMappingIntId to
        /// DataManager.
        /// </summary>
        public int InsertColumnByMaxId(int trialBalanceIntId, int balanceTypePeriodMappingIntId, int referencedMappingIntId, int balanceTypeIntId, int priorPeriodNo, string description, string abbreviation, string formula) {
            try {
                return DataManager.InsertColumnByMaxId(trialBalanceIntId, balanceTypePeriodMappingIntId, referencedMappingIntId, balanceTypeIntId, priorPeriodNo, description, abbreviation, formula);
            } catch (Exception) {
                throw;
            }
        }

        /// <summary>
        /// Arguments are passed in declaration order, so callers must match
        /// DataManager.InsertPeriod's order exactly, since adjacent int and string parameters of
        /// the same type would not be caught if swapped.
        /// </summary>
        public int InsertPeriod(int trialBalanceIntId, int periodTypeIntID, int periodIntNo, int periodIntID, int intYear, int priorYearNo, string currentPeriodFlg, int PeriodNoInYear, string isOpenFlg, int priorPeriodNo) {
            try {
                return DataManager.InsertPeriod(trialBalanceIntId, periodTypeIntID, periodIntNo, periodIntID, intYear, priorYearNo, currentPeriodFlg, PeriodNoInYear, isOpenFlg, priorPeriodNo);
            } catch (Exception) {
                throw;
            }
        }
    }
}
