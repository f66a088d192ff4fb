/*
 * Reads and changes grouping-list rows for one trial balance in SQL Server through an injected
 * AccessDataLayer. Most methods build T-SQL text, with integers concatenated directly and strings
 * passed through EscapeSql, and the rest hand their arguments to AccessDataLayer helpers. The
 * restore path runs DAL_DropAccountGroupingRelatedTempTables, then
 * DAL_CreateAccountGroupingRelatedTempTables, then DAL_InsertGroupingAndMapAccountFromTemp. The
 * create step stores its temp-table DDL in a static field that the insert step replays, so the
 * create must run first in the same process. Field updates all call USP_TB_Bin_GroupingListUpd
 * with one value plus that value's matching _ChgFlg = 'T'.
 */
using System;
using System.Data;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.CommonLibrary.ExceptionHandling;
using PostSharp.Patterns.Diagnostics;
using System.Globalization;
namespace Galdalin.TrialBalance.Data.GroupingListOptions
{
    public class GroupingListOptionsDal : IGroupingListOptionsDal
    {
       
        /// <summary>
        /// Holds the CREATE TABLE batch built by DAL_CreateAccountGroupingRelatedTempTables so
        /// DAL_InsertGroupingAndMapAccountFromTemp can send it again. It is static, so every
        /// instance shares it, and each create call overwrites it. Until a create call has run, it
        /// is string.Empty, and the insert sends an empty first batch.
        /// </summary>
        private static string _sqlCreateTempTables = string.Empty;
        /// <summary>
        /// Every query and procedure call in this class goes through this one data layer, supplied
        /// by the constructor.
        /// </summary>
        private readonly AccessDataLayer _accessDataLayer;

        public GroupingListOptionsDal(AccessDataLayer accessDataLayer)
        {
            _accessDataLayer = accessDataLayer;
        }
       
        /// <summary>
        /// Fixes the field name to GroupingListIntId and the table name to GroupingList, then
        /// forwards to the data layer's count query for the given value. The resulting DataSet is
        /// returned without being checked.
        /// </summary>
        public DataSet SelectCountTableName(int trialBalanceIntId, int oldUid)
        {
            string strFieldName = "GroupingListIntId";
            string strTableName = "GroupingList";
            DataSet pCreateTB = _accessDataLayer.SelectCountTableName(trialBalanceIntId, strFieldName, strTableName, oldUid);
            return pCreateTB;
        }


        /// <summary>
        /// Fetches the single GroupingList row that matches both ids. If the list belongs to
        /// another trial balance, the AND condition makes the result empty.
        /// </summary>
        public DataSet DAL_GetGroupingListBySql(int groupingListIntId, int trialBalanceIntId)
        {
            string sql;
            // The ids are ints, so concatenating them cannot break the quoting. NOLOCK reads
            // without taking shared locks, so values from uncommitted transactions can appear in
            // the result.
            sql = "\r\n" + 
                "SELECT     \r\n" +
                "    Name,\r\n" +
                "    GroupingListIntID, \r\n" +
                "    TaxEntityNumber, \r\n" +
                "    DoNotDeleteFlg, \r\n" +
                "    VendorTypeIntID, \r\n" +
                "    SelectedGroupingListFlg, \r\n" +
                "    Sequence, \r\n" +
                "    M3IntStatus, \r\n" +
                "    CreationIntYear, \r\n" +
                "    LastUpdatedDtTm\r\n" + 
                "From \r\n" +
                "    GroupingList  with (NOLOCK)\r\n" +
                "WHERE     \r\n" +
                "    GroupingListIntID = " + groupingListIntId + " AND \r\n" +
                "    TrialBalanceIntID = " + trialBalanceIntId + "";
            DataSet rst;
            rst = _accessDataLayer.GetConnDataSetCI(sql);

            return rst;
        }

        /// <summary>
        /// Returns every list of the trial balance ordered by Sequence, with columns renamed to the
        /// aliases callers index by (GrpName, UID, iTax, Selected, iYear and so on).
        /// </summary>
        public DataSet SelectAllGroupingList(int trialBalanceIntId)
        {
            string sql;
            // bNoDelete is always the literal empty string, whatever DoNotDeleteFlg holds. Code
            // that reads bNoDelete gets no information about deletion.
            sql = "\r\n" +
                "SELECT    \r\n" +
                "    Name AS GrpName, \r\n" +
                "    GroupingListIntID AS UID,  \r\n" +
                "    TaxEntityNumber AS iTax,\r\n" +
                "    '' AS bNoDelete, \r\n" +
                "    VendorTypeIntID AS VendorTypeID, \r\n" +
                "    SelectedGroupingListFlg AS Selected, \r\n" +
                "    Sequence, \r\n" +
                "    M3IntStatus AS iM3Status, \r\n" +
                "    CreationIntYear AS iYear \r\n" +
                "FROM         \r\n" +
                "        GroupingList  with (NOLOCK)\r\n" +
                "WHERE     \r\n" +
                "    TrialBalanceIntID = " + trialBalanceIntId + "\r\n" +
                "ORDER BY Sequence";
            DataSet rst;
            // Unlike most methods here, which call GetConnDataSetCI, this one calls
            // GetConnDataSet.
            rst = _accessDataLayer.GetConnDataSet(sql);

            return rst;
        }

        /// <summary>
        /// Drops the nine session temp tables that the create step makes.
        /// </summary>
        public void DAL_DropAccountGroupingRelatedTempTables()
        {
            string sqlDropTables;
            // Each DROP sits behind an existence check on tempdb, so the batch can be run
            // repeatedly, and tables that were never made are skipped without error. Temp tables
            // named with # belong to the session that made them, so this affects only tables
            // visible to the connection it runs on.
            sqlDropTables = "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#Account')) BEGIN DROP TABLE #Account END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#AccountType')) BEGIN DROP TABLE #AccountType END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#AccountClass')) BEGIN DROP TABLE #AccountClass END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#Grouping')) BEGIN DROP TABLE #Grouping END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#GroupingList')) BEGIN DROP TABLE #GroupingList END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#GroupedAccount')) BEGIN DROP TABLE #GroupedAccount END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#MapAccountGrouping')) BEGIN DROP TABLE #MapAccountGrouping END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#RatioClass')) BEGIN DROP TABLE #RatioClass END " + 
                      "IF EXISTS ( SELECT * FROM TEMPDB.SYS.OBJECTS WHERE OBJECT_ID = OBJECT_ID('tempdb..#TrialBalance')) BEGIN DROP TABLE #TrialBalance END";

            _accessDataLayer.GetConnDataSetCINew(sqlDropTables);
        }

        /// <summary>
        /// Builds the temp-table DDL, a call to the restore procedure for sSharePath, and a select
        /// from #GroupingList for groupingListIntId. It passes all three to the nesting helper in
        /// that order and returns the DataSet the helper produces.
        /// </summary>
        public DataSet DAL_CreateAccountGroupingRelatedTempTables(string sSharePath, int groupingListIntId)
        {
            DataSet RSET;

            try
            {
                // Assigns the shared static field rather than a local, because
                // DAL_InsertGroupingAndMapAccountFromTemp later replays this same text.
                _sqlCreateTempTables =  
                    "\r\n" +
                    "CREATE TABLE #Account ( \r\n" +
                    "    trialBalanceIntID bigint,\r\n" +
                    "    AccountIntID Int,\r\n" +
                    "    AccountCharNo varchar(256), \r\n" +
                    "    Description varchar(256), \r\n" +
                    "    AccountClassIntID int, \r\n" +
                    "    RatioClassIntID int, \r\n" +
                    "    DivisionIntID int,\r\n" +
                    "    ForeignCurrencyExchangeRateTypeIntID int, \r\n" +
                    "    IsRoundingAccountFlg char(1) ,\r\n" +
                    "    AllowDeleteFlg char (1),\r\n" +
                    "    CurrencySymbol char(1), \r\n" +
                    "    SignFlg char(1), \r\n" +
                    "    FlipDisplayFlg char(1) ,\r\n" +
                    "    InactiveFlg char(1) ,\r\n" +
                    "    IsRetainedEarningsAccountFlg char(1) ,\r\n" +
                    "    LastUpdatedDtTm DateTime, FundIntID int ) \r\n" +
                    "CREATE TABLE #AccountType( \r\n" +
                    "    TrialBalanceIntID bigint ,\r\n" +
                    "    AccountTypeIntID smallint ,\r\n" +
                    "    Name varchar(3)  ,\r\n" +
                    "    Description varchar(64) ,\r\n" +
                    "    LastUpdatedDtTm datetime ) \r\n" +
                    "CREATE TABLE #AccountClass( \r\n" +
                    "    TrialBalanceIntID bigint, \r\n" +
                    "    AccountClassIntID int,\r\n" +
                    "    AccountTypeIntID smallint,\r\n" +
                    "    Abbreviation varchar(8) , \r\n" +
                    "    Description varchar(128) ,\r\n" +
                    "    Sequence smallint ,\r\n" +
                    "    LastUpdatedDtTm datetime ) \r\n" +
                    "CREATE TABLE #Grouping( \r\n" +
                    "    TrialBalanceIntID bigint,\r\n" +
                    "    GroupingIntID int ,\r\n" +
                    "    GroupingListIntID int ,\r\n" +
                    "    FirstLevelIndex varchar(32) , \r\n" +
                    "    SecondLevelIndex varchar(32),\r\n" +
                    "    Name varchar(256) ,\r\n" +
                    "    GroupingIndex varchar(32) ,\r\n" +
                    "    GroupingLevel smallint, \r\n" +
                    "    Sequence int ,\r\n" +
                    "    AccountClassIntID int ,\r\n" +
                    "    RatioClassIntID int ,\r\n" +
                    "    FlipTypeIntID smallint ,\r\n" +
                    "    FlipToGroupingIntID int, \r\n" +
                    "    DoNotModifyFlag char(1) ,\r\n" +
                    "    MappingTypeIntID smallint,\r\n" +
                    "    CompanyOrFundCode varchar(32),\r\n" +
                    "    FinancialStatementItemFlg char(1),\r\n" +
                    "    DisplayAsLineItemInFinancialStatementFlg char(1),\r\n" +
                    "    SendDataToTaxFlg char(1),\r\n" +
                    "    TaxCodeIsOverrideFlg char(1),\r\n" +
                    "    TaxCodeSupportDetailsFlg char(1),\r\n" +
                    "    PropertyNum int,\r\n" +
                    "    PageNumInTaxReturn int,\r\n" +
                    "    LineNumInTaxReturn int,\r\n" +
                    "    VendorTypeIntID smallint,\r\n" +
                    "    TaxSuffix varchar(16),\r\n" +
                    "    WorkpaperReferenceLink varchar(512),\r\n" +
                    "    DisabledFlg char(1),\r\n" +
                    "    TaxGroup varchar(16),\r\n" +
                    "    OptionCode varchar(16),\r\n" +
                    "    LastUpdatedDtTm datetime ) \r\n" +
                    "CREATE TABLE #GroupingList( \r\n" +
                    "    TrialBalanceIntID bigint,\r\n" +
                    "    GroupingListIntID int,\r\n" +
                    "    VendorTypeIntID smallint,\r\n" +
                    "    Name varchar(128),\r\n" +
                    "    DoNotDeleteFlg char(1),\r\n" +
                    "    TaxEntityNumber smallint,\r\n" +
                    "    SelectedGroupingListFlg char(1), \r\n" +
                    "    Sequence int,\r\n" +
                    "    M3IntStatus smallint,\r\n" +
                    "    CreationIntYear smallint,\r\n" +
                    "    LastUpdatedDtTm datetime ) \r\n" +
                    "CREATE TABLE #GroupedAccount( \r\n" +
                    "    FirstLevelIndex varchar(32),\r\n" +
                    "    SecondLevelIndex varchar(32),\r\n" +
                    "    AccountCharNo varchar(256) )\r\n" +
                    "CREATE TABLE #MapAccountGrouping( \r\n" +
                    "    TrialBalanceIntID bigint,\r\n" +
                    "    GroupingIntID int,\r\n" +
                    "    AccountIntID int,\r\n" +
                    "    LastUpdatedDtTm datetime ) \r\n" +
                    "CREATE TABLE #RatioClass( \r\n" +
                    "    TrialBalanceIntID bigint,\r\n" +
                    "    RatioClassIntID int,\r\n" +
                    "    Abbreviation varchar(8),\r\n" +
                    "    Description varchar(64),\r\n" +
                    "    AccountClassIntID int,\r\n" +
                    "    LastUpdatedDtTm datetime ) \r\n" +
                    "CREATE TABLE #TrialBalance(\r\n" +
                    "    TrialBalanceIntID bigint,\r\n" +
                    "    CreatedDtTm datetime,\r\n" +
                    "    LastUpdatedDtTm datetime )";
                
                // The folder is quoted without a trailing backslash here. The insert step sends
                // the same procedure a path that ends in a backslash.
                string sqlUspTB = 
                        "\r\n" +
                        "EXEC USP_TB_Bin_CreateTempDatabaseFromBackup" +
                              " @i_sBackupDatabaseFolder = '" + EscapeSql(sSharePath) +
                        "'";


                // The select reads only #GroupingList, which the DDL batch above creates empty.
                // Any rows it returns must therefore come from the procedure that runs between the
                // two.
                string sqLsp_SelectGroupingList =
                    "\r\n" +
                        "SELECT     \r\n" +
                        "    GroupingListIntID, \r\n" +
                        "    VendorTypeIntID, \r\n" +
                        "    Name, \r\n" +
                        "    DoNotDeleteFlg, \r\n" +
                        "    TaxEntityNumber, \r\n" +
                        "    SelectedGroupingListFlg, \r\n" +
                        "    Sequence, \r\n" +
                        "    M3IntStatus, \r\n" +
                        "    CreationIntYear \r\n" +
                        "From \r\n" +
                        "    #GroupingList  with (NOLOCK)\r\n" +
                        "WHERE     \r\n" +
                        "    GroupingListIntID = " + groupingListIntId;
              

                // The three batches must keep this order: tables first, then the procedure that
                // can fill them, then the select that reads them.
                RSET = _accessDataLayer.GetRecordsetSetFromNestingSP_StoredProcNewGroupinglist(_sqlCreateTempTables, sqlUspTB,sqLsp_SelectGroupingList);


            }
            catch (Exception ex)
            {
                // A bare throw rethrows the exception with its original stack trace. The same
                // pattern recurs in later methods.
                throw;
            }
            return RSET;
        }

        /// <summary>
        /// Repeats table creation and the restore, then syncs classes and copies groupings and
        /// account mappings from oldGroupingListIntId into newGroupingListIntId on the target trial
        /// balance.
        /// </summary>
        public void DAL_InsertGroupingAndMapAccountFromTemp(int trialBalanceIntId, int oldGroupingListIntId, int newGroupingListIntId, string sSharePath)
        {
            try
            {
                // The source list id and the target list id are separate parameters, so a list can
                // be brought in under a new id.
                string sqlGrpMap =
                       "\r\n" +
                           "EXEC USP_TB_Bin_GroupingAndMapAccountInsFromTemp  \r\n" +
                              "    @i_iTargetTrialBalanceIntID = " + trialBalanceIntId + "," +
                              "\r\n" + 
                              "    @i_iSourceGroupingListIntID = " + oldGroupingListIntId + "," +
                              "\r\n" 
                              + "    @i_iTargetGroupingListIntID = " + newGroupingListIntId;
                
                string sqlSyncClass =
                        "EXEC USP_TB_Bin_SyncClasses @i_iTargetTrialBalanceIntID = " + trialBalanceIntId;

                // The C# literal "\\'" becomes a backslash followed by the closing quote. For
                // example, "X:\Bak" is sent as 'X:\Bak\'.
                string strsqlUsptb =
                        "EXEC USP_TB_Bin_CreateTempDatabaseFromBackup" +
                              " @i_sBackupDatabaseFolder = '" + EscapeSql(sSharePath) +
                        "\\'" ;

                // Batch order matters. The DDL from _sqlCreateTempTables comes first, so this
                // method depends on DAL_CreateAccountGroupingRelatedTempTables having been called
                // earlier. The restore follows, then class sync, then the grouping and mapping
                // insert.
                _accessDataLayer.ExecuteMultipleQuery(new[] {_sqlCreateTempTables,
                    strsqlUsptb,
                    sqlSyncClass,
                    sqlGrpMap});
                
            }
            catch (Exception ex)
            {
                throw;
            }
            
        }

        /// <summary>
        /// Asks USP_TB_Bin_GetMaxFieldValue for the largest GroupingListIntID of the trial balance
        /// and returns it as an int.
        /// </summary>
        public int DAL_GetMaxFieldValueGroupingList(int trialBalanceIntId)
        {
            string sql;
            sql =
                           "\r\n" +
                               "exec USP_TB_Bin_GetMaxFieldValue \r\n" +
                                    "    @i_sTableName='Groupinglist',\r\n" +
                                    "    @i_sFieldName='GroupingListIntID',\r\n" +
                                    "    @i_iTrialBalanceIntID= " + trialBalanceIntId;

            DataSet rst;
            // If the data layer returns null, the method returns 0.
            rst = _accessDataLayer.GetConnDataSetCI(sql);

            int vMaxCountA = 0;
            // Only the null case is guarded. An empty first table makes Rows[0] throw, and a
            // DBNull cell makes Convert.ToInt32 throw InvalidCastException.
            if (rst != null)
            {
                vMaxCountA = Convert.ToInt32(rst.Tables[0].Rows[0][0]);              
            }

           
            return vMaxCountA;
        }

        /// <summary>
        /// Passes the two parameter names and their values, in matching order, to the two-parameter
        /// ADODB procedure helper.
        /// </summary>
        public void DAL_DeleteGroupingList(int trialBalanceIntId, int groupingListIntId)
        {
            try
            {
                _accessDataLayer.ExecuteStoredProcedureADODB("USP_TB_Bin_GroupingListDel",
                "@i_iTrialBalanceIntID", "@i_iGroupingListIntID", trialBalanceIntId,
                groupingListIntId);
            
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// groupingListIntId is a string here and is sent as a quoted literal, escaped like the
        /// folder.
        /// </summary>
        public void DAL_BackupTB(int trialBalanceIntId, string groupingListIntId, string sSharePath)
        {
            try
            {
                // "\\\\'" in C# becomes two backslashes before the closing quote. For example,
                // "X:\Bak" is sent as 'X:\Bak\\'. T-SQL does not treat backslash as an escape
                // character, so both backslashes reach the procedure.
                string sqlGrpMap =
                       "\r\n" +
                           "EXEC USPU_TB_BackupTB \r\n" +
                              "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ", \r\n"+
                              "    @i_iGroupingListIntID = '" + EscapeSql(groupingListIntId) + "', \r\n" +
                               "    @i_sBakcupFolder = '" + EscapeSql(sSharePath) + "\\\\'";



                _accessDataLayer.GetConnDataSetCI(sqlGrpMap);

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike SelectAllGroupingList above, this method builds no SQL and uses the data layer's
        /// own SelectAllGroupingList.
        /// </summary>
        public DataSet DAL_SelectAllGroupingList(int trialBalanceIntId)
        {
           
            try
            {
                return _accessDataLayer.SelectAllGroupingList(trialBalanceIntId);
                }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns a one-cell DataSet holding how many lists of the trial balance carry exactly
        /// this name. Callers read the number from Tables[0].Rows[0][0].
        /// </summary>
        public DataSet DAL_GetGroupingListCountByName(int trialBalanceIntId, string groupingListname)
        {
            string sql;
            // EscapeSql doubles any quote in the name, so a name such as O'Neil matches as a
            // literal. Whether case is ignored depends on the column's collation.
            sql = "\r\n" +
             "SELECT     \r\n" +
                "    count(*)  \r\n" +
            "FROM  GroupingList  with (NOLOCK)\r\n" +
            "WHERE     \r\n" +
                "        TrialBalanceIntID = " + trialBalanceIntId + " \r\n" +
                "    AND name = '" + EscapeSql(groupingListname) + "'";

            DataSet rst;
            rst = _accessDataLayer.GetConnDataSetCI(sql);

            return rst;
        }

        /// <summary>
        /// Asks USP_TB_Bin_CopyGroupingAndMapAccount to copy from fromGroupingListId into
        /// toGroupingListId within the same trial balance.
        /// </summary>
        public void DAL_CopyGroupingAndMapAccount(int trialBalanceIntId, int fromGroupingListId, int toGroupingListId)
        {
            try
            {
                string sqlCopyMap =
                       "\r\n" +
                           "EXEC USP_TB_Bin_CopyGroupingAndMapAccount   \r\n" +
                              "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ",\r\n" +
                              "    @i_iGroupingListIntID = " + fromGroupingListId + ",\r\n" +
                              "    @i_iNewGroupingListIntID = " + toGroupingListId;



                // Sent through the data layer's nesting variant, and any returned data is
                // discarded.
                _accessDataLayer.GetConnDataSetCIForNesting(sqlCopyMap);

            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Runs USP_TB_Bin_GroupingListCountSel for the trial balance and returns whatever DataSet
        /// it produces, unchanged.
        /// </summary>
        public DataSet DAL_GetGroupingListBySP(int trialBalanceIntId)
        {
            string sql;
            sql = "\r\n" + 
                 "exec USP_TB_Bin_GroupingListCountSel @i_iTrialBalanceIntID= " + trialBalanceIntId + "";

            DataSet rst;
            rst = _accessDataLayer.GetConnDataSetCI(sql);

            return rst;
        }
        /// <summary>
        /// Sets only the Sequence of one list. The matching _ChgFlg is the only change flag sent.
        /// </summary>
        public void UpdateGroupingListSequence(int trialBalanceIntId, int groupingListIntId, int sequence)
        {
            string sql;
            // Formatting with the invariant culture keeps the number as plain ASCII digits and a
            // hyphen minus sign, whatever the thread culture. For example, -3 becomes "-3".
            string sSequence = sequence.ToString(CultureInfo.InvariantCulture);
            sql = "\r\n" + 
                 "EXEC USP_TB_Bin_GroupingListUpd \r\n" + 
                     "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ", \r\n" +
                     "    @i_iGroupingListIntID = " + groupingListIntId + ", \r\n" +
                     "    @i_iSequence = " + sSequence + ", \r\n" +
                     "    @i_cSequence_ChgFlg = 'T'";

            _accessDataLayer.GetConnDataSetCINew(sql);

        }

        /// <summary>
        /// Forwards to the data layer's name lookup and returns its DataSet as is.
        /// </summary>
        public DataSet DAL_SelectIDByGroupName(int trialBalanceIntId, string groupName)
        {
            DataSet pTB_SelectAllGroupingList = _accessDataLayer.SelectIdByGrpName(trialBalanceIntId, groupName);

            return pTB_SelectAllGroupingList;
        }

        /// <summary>
        /// Forwards to the data layer's SelectGrpNameByID. This differs from SelectGrpNameById
        /// further down, which only builds SQL text.
        /// </summary>
        public DataSet DAL_SelectGroupNameByID(int trialBalanceIntId, int groupingListId)
        {
            DataSet pTB_SelectAllGroupingList = _accessDataLayer.SelectGrpNameByID(trialBalanceIntId, groupingListId);

            return pTB_SelectAllGroupingList;
        }

        /// <summary>
        /// Uses the one-parameter overload of the ADODB procedure helper, which takes only the
        /// trial balance id.
        /// </summary>
        public void UpdateAllJournalEntriesM3TypeToNotApplicable(int trialBalanceIntId)
        {
            try
            {
                _accessDataLayer.ExecuteStoredProcedureADODB("USP_TB_Bin_UpdAllM3TypeJournalEntryDetail",
                "@i_iTrialBalanceIntID", trialBalanceIntId);
            }
            catch (Exception ex)
            {
                throw;
            }
        }


        /// <summary>
        /// Renames a list. Both the id and the new name are strings, and both are escaped and
        /// quoted.
        /// </summary>
        public void UpdateGroupingListName(int trialBalanceIntId, string groupingListIntId, string groupingListName)
        {
            string sql;
            // Only @i_cName_ChgFlg is sent, together with the name. Other fields of the row are
            // not passed.
            sql = "\r\n" + 
                 "EXEC USP_TB_Bin_GroupingListUpd \r\n" + 
                     "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ", \r\n" +
                     "    @i_iGroupingListIntID = '" + EscapeSql(groupingListIntId) + "', \r\n" +
                     "    @i_sName = '" + EscapeSql(groupingListName) +"', \r\n" +
                     "    @i_cName_ChgFlg = 'T'";

            _accessDataLayer.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Sets CreationIntYear from vYear. The year is concatenated as an int with no range check.
        /// </summary>
        public void UpdateGroupingListCreationYear(int trialBalanceIntId, int groupingListIntId, int vYear)
        {
            string sql;
            sql = "\r\n" + 
                 "EXEC USP_TB_Bin_GroupingListUpd \r\n" + 
                     "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ",\r\n" +
                     "    @i_iGroupingListIntID = " + groupingListIntId + ",\r\n" +
                     "    @i_iCreationIntYear = " + vYear + ",\r\n" +
                     "    @i_cCreationIntYear_ChgFlg = 'T'";

            _accessDataLayer.GetConnDataSetCI(sql);

        }

        /// <summary>
        /// Sets M3IntStatus. Like the sequence update, it runs through GetConnDataSetCINew, whereas
        /// the name and year updates use GetConnDataSetCI.
        /// </summary>
        public void UpdateGroupingListM3Status(int trialBalanceIntId, int groupingListIntId, int m3Status)
        {
            string sql;
            sql = "\r\n" + 
                 "EXEC USP_TB_Bin_GroupingListUpd \r\n" + 
                     "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ",\r\n" +
                     "    @i_iGroupingListIntID = " + groupingListIntId + ",\r\n" +
                     "    @i_iM3IntStatus = " + m3Status + ",\r\n" +
                     "    @i_cM3IntStatus_ChgFlg = 'T'";

            _accessDataLayer.GetConnDataSetCINew(sql);
        }

        /// <summary>
        /// Changes a list's id from oldGroupingListIntId, passed as an escaped quoted string, to
        /// groupingListId, passed as a bare int.
        /// </summary>
        public void UpdateGroupingListId(int trialBalanceIntId, string oldGroupingListIntId, int groupingListId)
        {
            string sql;
            sql = "\r\n" + 
                 "EXEC USP_TB_Bin_GroupingListUpdatetIntID \r\n" + 
                     "    @i_iTrialBalanceIntID = " + trialBalanceIntId + ", \r\n" + 
                     "    @i_iOldGroupingListIntID = '" + EscapeSql(oldGroupingListIntId) + "', \r\n" +
                     "    @i_iNewGroupingListIntID = " + groupingListId ;

            _accessDataLayer.GetConnDataSetCI(sql);
        }

        /// <summary>
        /// Hands one bulk-load call everything it needs: the Access file path and its connection
        /// string, a SQL Server connection string, the source query, the temp table name with its
        /// DDL, and the procedure call that uses the loaded rows.
        /// </summary>
        public void UpdateM3TypeOnFederalTaxJournalEntries(int groupingListId, int iTax, int taxYear, string filePathToAOPTX, int trialBalanceIntId, string sePassword)
        {
            try
            {
                // The source connection string takes its provider from JetDBHelper.Provider. The
                // file path is passed separately, as filePathToAOPTX.
                string sourceConnectionString = string.Format("Provider={0};Jet OLEDB:Database Password=YOUR_DB_PASSWORD;User ID=admin;",JetDBHelper.Provider);

                //bulkCopy to temp table
                string[] arrConn = _accessDataLayer.GetConnectionStringCI().Split(';');

                // Keeps the first two ';'-separated segments of the data layer's connection string
                // and appends the se user with sePassword. For example, "A=1;B=2;C=3" becomes
                // "A=1;B=2;User Id=se;Password=…;". A string with fewer than two segments makes
                // the indexing throw IndexOutOfRangeException.
                string destinationConnectionString =
                             arrConn[0] + ";" +
                             arrConn[1] + ";" +
                            string.Format("User Id=se;Password={0};", sePassword);  

                // The leading # makes this a session temp table, so the DDL, the load and the
                // procedure call below only see it if they share one connection.
                string destinationtable = "#CCHTEMP";

                // The DDL declares two columns, named to match the two columns that aopSql
                // selects.
                string sqlCreateTemp = string.Format("create table {0} ([AO Code] VARCHAR(10) NULL, iM3Default INT NULL)",destinationtable);

                // The source table name is MELRILIX with the tax year appended. Only rows whose
                // client type matches iTax are copied.
                string aopSql = string.Format("\r\nselect \r\n    [AO Code],\r\n    iM3Default \r\nfrom \r\n    MELRILIX{0} \r\nwhere [Client Type Uid]  = {1}",taxYear, iTax);
                
                // The procedure call names only the trial balance and the grouping list. Any link
                // to the loaded rows comes through the temp table.
                string sqlCallUpdM3Proc = string.Format("\r\nEXEC USP_TB_Bin_UpdM3TypeAOPTX \r\n    @i_iTrialBalanceIntID = {0},\r\n    @i_iGroupingListIntID = {1}", trialBalanceIntId, groupingListId);


                _accessDataLayer.BulkInsertFromAccess(filePathToAOPTX, sourceConnectionString,
                    destinationConnectionString, aopSql, destinationtable, sqlCreateTemp, sqlCallUpdM3Proc);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns the iYear column of the first row from the data layer's GetVendorYear. A null
        /// DataSet or an empty first table gives 0.
        /// </summary>
        public int DAL_GetVendorYear(int trialBalanceIntId, int groupingListId)
        {
            int rValue = 0;

            DataSet rs = _accessDataLayer.GetVendorYear(trialBalanceIntId, groupingListId);
            // The null check comes first, so Tables[0] is never read on a null DataSet.
            if (rs != null && rs.Tables[0].Rows.Count > 0)
            {
                rValue = Convert.ToInt32(rs.Tables[0].Rows[0]["iYear"]);
            }

            return rValue;
        }

        /// <summary>
        /// Forwards all nine arguments, in the same order, to the data layer's
        /// InsertConsGroupingList and returns its int result.
        /// </summary>
        public int InsertConsGroupingList(int trialBalanceId, int groupingListId, int vendorTypeIntId, string trim, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear)
        {
            return _accessDataLayer.InsertConsGroupingList(trialBalanceId, groupingListId, vendorTypeIntId, trim, taxEntityNumber, selectedGroupingListFlg, sequence, m3IntStatus, creationIntYear);
        }

        /// <summary>
        /// Counts rows of tableName where fieldName equals fieldValue within the trial balance, and
        /// unwraps the result to an int.
        /// </summary>
        public int SelectCountTableName(int trialBalanceId, string fieldName, string tableName, int fieldValue)
        {
            DataSet rst = _accessDataLayer.SelectCountTableName(trialBalanceId, fieldName, tableName, fieldValue);

            // A null DataSet fails at once with a message, instead of later with a
            // NullReferenceException.
            if (rst == null)
            {
                throw new Exception("data layer returned a null dataset");
            }

            DataTable table = rst.Tables[0];

            if (table == null)
            {
                throw new Exception("data layer returned a null table");
            }

            // Exactly one row is required. Zero rows and two or more rows both throw.
            if (table.Rows.Count != 1)
            {
                throw new Exception("wrong number result rows");
            }

            // Reads the first cell. For example, a count of 4 returns 4, while a DBNull cell makes
            // Convert.ToInt32 throw.
            return Convert.ToInt32(table.Rows[0][0]);
        }

        /// <summary>
        /// Takes no list id and forwards eight values to the data layer's InsertGroupingList,
        /// returning its int result.
        /// </summary>
        public int InsertGroupingList(int trialBalanceId, int vendorTypeId, string name, int taxEntityNumber, string selected, int sequence, int m3Status, int creationYear)
        {
            return _accessDataLayer.InsertGroupingList(trialBalanceId, vendorTypeId, name, taxEntityNumber, selected, sequence, m3Status, creationYear);
        }

        /// <summary>
        /// Passes straight through to the data layer. DAL_SelectIDByGroupName makes the same call.
        /// </summary>
        public DataSet SelectIdByGrpName(int trialBalanceId, string groupingListName)
        {
            return _accessDataLayer.SelectIdByGrpName(trialBalanceId, groupingListName);
        }

        /// <summary>
        /// Returns the data layer's int result for the trial balance unchanged.
        /// </summary>
        public int IsAnyUSTaxExist(int trialBalanceId)
        {
            return _accessDataLayer.IsAnyUSTaxExist(trialBalanceId);
        }

        /// <summary>
        /// Only builds and returns the SELECT text for the list's name and vendor type. It does not
        /// run the query, so the caller must execute it.
        /// </summary>
        public string SelectGrpNameById(int trialBalanceIntId, int groupingListIntId)
        {
            string sql;
            sql = "\r\n" +
                "SELECT     \r\n" +
                "    Name AS GrpName, \r\n" +
                "    VendorTypeIntID as VendorTypeID \r\n" +
                "FROM        \r\n" +
                "    GroupingList  with (NOLOCK)\r\n" +
                "WHERE     \r\n" +
                "        TrialBalanceIntID = " + trialBalanceIntId + "\r\n" +
                "    AND GroupingListIntID = " + groupingListIntId;

            return sql;
        }

        /// <summary>
        /// Overload for string field values. It returns the raw DataSet without the row checks done
        /// by the int overload.
        /// </summary>
        public DataSet SelectCountTableName(int trialBalanceId, string fieldName, string tableName, string fieldValue)
        {
            return _accessDataLayer.SelectCountTableName(trialBalanceId, fieldName, tableName, fieldValue);
        }

        /// <summary>
        /// Doubles every single quote so that a value fits inside a T-SQL string literal. For
        /// example, O'Neil becomes O''Neil.
        /// </summary>
        private static string EscapeSql(string value)
        {
            // A null input returns null. Concatenating null in C# adds nothing, so the SQL then
            // receives an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
