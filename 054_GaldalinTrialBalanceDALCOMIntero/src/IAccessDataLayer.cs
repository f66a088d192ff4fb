#region Using Directives

using System.Runtime.InteropServices;
using System;

#endregion

namespace Galdalin.TrialBalance.DAL.COMInterop
{
    /// <summary>  
    /// Interface Name: Access LayerB
    /// Description: This defines the interface for the AccessDataLayer class  
    /// </summary> 
    [Guid("C51C1F8E-566E-42c3-9DE4-EDE5ED78F0DF")]
    public interface IAccessDataLayer
    {
        #region Connection
        /// <summary>   
        /// This function gets a connection string for the trialbalance_sqlserver database.
        /// </summary>
        /// <returns>Connection string to database</returns>
        /// <example>
        /// Returns the string to connect to the SQL Server database.
        /// <code>
        /// Provider=SQLOLEDB.1;Trusted_Connection=Yes;Initial Catalog=trialBalance;Data Source=dbserver.example;
        /// </code>
        /// </example> 
        string GetConnectionStringCI();

        /// <summary>  
        /// Opens the database connection. Opens the connection to the permanent databases.
        /// Used within the data access layer. 
        /// </summary> 
        /// <remarks>The first stored procedure executed creates a connection to the trialbalance databases 
        /// and holds it open in a temporary attribute while executing other stored procedures and SQL statements.
        /// Every successful connection needs to be closed prior to the end of the function to 
        /// release valuable connection resources.
        /// </remarks>
        /// <example>
        /// <code>
        /// AccessDataLayer AccessLayer = new AccessDataLayer();   
        /// AccessLayer.ConnOpen();
        /// </code>
        /// </example> 
        void ConnOpen();

        /// <summary>  
        /// Closes the database connection. Closes the connection to the permanent databases.
        /// Used within the data access layer. 
        /// </summary> 
        /// <remarks>Every database operation after the connection needs to be closed prior 
        /// to the end of the function to release valuable connection resources.
        /// </remarks>
        /// <example>
        /// <code>
        /// AccessDataLayer AccessLayer = new AccessDataLayer();   
        /// AccessLayer.ConnClose();
        /// </code>
        /// </example> 
        void ConnClose();

        /// <summary>  
        /// Opens the database connection using the credentials from the client.        
        /// </summary> 
        /// <remarks>The credentials from the client are stored in the temporary attributes.
        /// Opens the connection to the permanent databases.</remarks>
        /// <example>
        /// <code>
        /// AccessDataLayer AccessLayer = new AccessDataLayer();   
        /// AccessLayer.ConnOpenCI();
        /// </code>
        /// </example> 
        void ConnOpenCI();

        /// <summary>  
        /// Closes the database connection
        /// </summary> 
        /// <example>
        /// <code>
        /// dataset = AccessLayer.GetConnDataSetCI(sqlString);
        /// AccessLayer.ConnCloseCI();
        /// </code>
        /// </example> 
        void ConnCloseCI();

        /// <summary>   
        /// Sets the temporary connection attributes for the database connection using the credentials from the client.
        /// </summary>
        /// <param name="providerType"> provides configuration of SQLSERVER:2 and Access:1</param>
        /// <param name="connectionString">Connection String</param>
        /// <example>
        /// <code>
        /// AccessLayer.SetConnAttribute(2, connectionString);
        /// </code>
        /// </example> 
        void SetConnAttribute(int providerType, string connectionString);

        /// <summary>   
        /// Sets the temporary connection attributes for the database connection using the credentials from the client.
        /// </summary>
        /// <param name="Ad_ConnString">Connection String</param>        
        /// <param name="Ad_User">User</param>
        /// <param name="Ad_Pwd">Password</param>
        /// <example>
        /// <code>
        /// AccessLayer.SetConnAttributeCI("TB_DATABASE", "sampleuser", "[PASSWORD]");
        /// </code>
        /// </example> 
        void SetConnAttributeCI(string Ad_ConnString, string Ad_User, string Ad_Pwd);
        #endregion

        #region Recordsets
        /// <summary>   
        /// This function gets the result of the database command.
        /// </summary>
        /// <param name="sqlString">SQL String</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a Recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSetCI(sqlString)
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSetCI(string sqlString);

        /// <summary>  
        /// Executes a SQL string and returns the results in a Recordset. A stored procedure and 2 integer parameter along with 
        /// </summary> 
        /// <param name="sqlString">SQL String</param>
        /// <param name="iparamID1">the parameter.</param>
        /// <param name="iparamID2">the parameter.</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSetSPCI(sqlString,9,Year())
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSetSPCI(string sqlString, int iparamID1, int iparamID2);

        /// <summary>   
        /// This function gets the result of the database command.
        /// </summary>
        /// <param name="StoredProcedureName">Name of the stored procedure to create the recordset.</param>
        /// <param name="Fields">Fields to return in the FORSELECT</param>
        /// <param name="Parameters">Parameters of the stored procedure</param>
        /// <returns>Stored procedure may return 0 to n number of recordsets.</returns>
        /// <example>
        /// Returns a recordset
        /// <code>
        /// recordset = AccessLayer.GetRecordsetSetFromStoredProcADODB(storedProcedureName, ref fields, ref parameters)
        /// </code>
        /// </example> 
        ADODB.Recordset GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, ref System.Collections.ArrayList Fields, ref System.Collections.ArrayList Parameters);

        /// <summary>  
        /// Executes a user defined stored procedture and parameter as string.        
        /// </summary> 
        /// <param name="sqlString">SQL String</param>
        /// <param name="sParamName1">Parameter</param>
        /// <param name="iparamID1">Parameter Value</param>
        /// <example>
        /// <code>
        /// AccessLayer.ExecuteStoredProcedureADODB("pTest", "@Parameter1", 1234);
        /// </code>
        /// </example> 
        void ExecuteStoredProcedureADODB(string sqlString, string sParamName1, int iparamID1);

        /// <summary>  
        /// Executes a user defined stored procedture and parameter as string.        
        /// </summary> 
        /// <param name="sqlString">SQL String</param>
        /// <param name="ParamName1">Parameter 1</param>
        /// <param name="PAramName2">Parameter 2</param>
        /// <param name="iparamID1">Parameter 1 Value as Integer</param>
        /// <param name="iParamID2">Parameter 2 Value as Integer</param>
        /// <example>
        /// <code>
        /// AccessLayer.ExecuteStoredProcedureADODB("pTest", "@Parameter1", "@Paramter2", 1234, 3452);
        /// </code>
        /// </example> 
        void ExecuteStoredProcedureADODB(string sqlString, string ParamName1, string PAramName2, int iparamID1, int iParamID2);

        /// <summary>  
        /// Executes a SQL string and returns the results in a Recordset. A stored procedure and 3 string parameter along with 
        /// </summary> 
        /// <param name="sqlString">SQL String</param>
        /// <param name="iparamID1">the parameter.</param>
        /// <param name="iparamID2">the parameter.</param>
        /// <param name="iparamID3">the parameter.</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSetSPStringCI(sqlString,"Assets","Cash",Year())
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSetSPStringCI(string sqlString, string iparamID1, string iparamID2, string iparamID3);

        /// <summary>   
        /// This function gets the result of the database command.
        /// </summary>
        /// <param name="sqlString">SQL String</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a Recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSetSPCIGeneric(sqlString,1,2,3)
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSetSPCIGeneric(string sqlString, int iparamID1, int iparamID2, int iparamID3);

        /// <summary>   
        /// This function gets the result of the database command.
        /// </summary>
        /// <param name="sqlString">SQL String</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a Recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSet(sqlString)
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSet(string sqlString);

        /// <summary>  
        /// Executes a SQL string and returns the results in a Recordset. A stored procedure and 3 string parameter along with 
        /// </summary> 
        /// <param name="sqlString">SQL String</param>
        /// <param name="sparamID1">the parameter.</param>
        /// <param name="sparamID2">the parameter.</param>
        /// <param name="sparamID3">the parameter.</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSetSPStringTextCI(sqlString,'Assets','Cash',Year())
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSetSPStringTextCI(string sqlString, string sparamID1, string sparamID2, string sparamID3);

        /// <summary>  
        /// Executes a SQL string and returns the results in a Recordset. A stored procedure and 1 integer parameter along with 
        /// </summary> 
        /// <param name="sqlString">SQL String</param>
        /// <param name="iparamID1">the parameter.</param>
        /// <returns>Recordset of the results to the stored procedure.</returns>
        /// <example>
        /// Returns the result of the SQL string in a recordset.
        /// <code>
        /// rsAccounts = AccessLayer.GetConnDataSetSPCIOneParm(sqlString,9)
        /// </code>
        /// </example> 
        ADODB.Recordset GetConnDataSetSPCIOneParm(string sqlString, int iparamID1);
        #endregion
        #region Insert records

        /// <summary>  
        /// Inserts a record in to the database table and returns the next identity value (autogenerated uid) for the table. 
        /// All errors that occur on database operation and manipulation are trapped, logged, 
        /// and a Custom Exception is re-thrown with the appropriate message to the calling function 
        /// to handle.
        /// </summary>
        /// <param name="StoredProcedureName">the database stored procedure name.</param>
        /// <param name="Param1">Stored procedure parameter.</param>
        /// <param name="Param2">Stored procedure parameter.</param>
        /// <param name="Param3">Stored procedure parameter.</param>
        /// <param name="Param4">Stored procedure parameter.</param>
        /// <param name="Param5">Stored procedure parameter.</param>
        /// <param name="Param6">Stored procedure parameter.</param>
        /// <returns>IntegerSpecifies the next identity value (autogenerated uid) for the table.</returns>
        /// <example>
        /// <code>
        /// PrimaryKey = AccessLayer.InsertAndGetAccountClassNextUID(storedProcedureName, Field1, Field2, Field3, Field4, Field5, Field6)
        /// </code>
        /// </example> 
        int InsertAndGetAccountClassNextUID(string StoredProcedureName, int Param1, string Param2, string Param3, int Param4, int Param5, int Param6);
        /// <summary>  
        /// Inserts a record in to the database table and returns the next identity value (autogenerated uid) for the table. 
        /// All errors that occur on database operation and manipulation are trapped, logged, 
        /// and a Custom Exception is re-thrown with the appropriate message to the calling function 
        /// to handle.
        /// </summary>
        /// <param name="StoredProcedureName">the database stored procedure name.</param>
        /// <param name="Param1">Stored procedure parameter.</param>
        /// <param name="Param2">Stored procedure parameter.</param>
        /// <param name="Param3">Stored procedure parameter.</param>
        /// <param name="Param4">Stored procedure parameter.</param>
        /// <param name="Param5">Stored procedure parameter.</param>
        /// <returns>IntegerSpecifies the next identity value (autogenerated uid) for the table.</returns>
        /// <example>
        /// <code>
        /// PrimaryKey = AccessLayer.InsertAndGetRatioClassNextUID(storedProcedureName, Field1, Field2, Field3, Field4, Field5)
        /// </code>
        /// </example>     
        int InsertAndGetRatioClassNextUID(string StoredProcedureName, int Param1, string Param2, string Param3, int Param4, int Param5);
        #endregion


        #region select/update/delete

        #region TrialBalance

        /// <summary>
        /// The ID here is declared as Int32, which is the same type as int. This is true for every
        /// member below.
        /// </summary>
        ADODB.Recordset AccountTypeSelAll(Int32 trialbalanceid);
        #endregion

        #region LeadSheet
        ADODB.Recordset AccountClassSelAbbrevbySequence(Int32 trialbalanceid);
        #endregion
        #region RatioRule
        ADODB.Recordset AccountRatioClassJoinSelbyAbbrev(Int32 trialbalanceid);
        #endregion
        #region RatrioClass
        ADODB.Recordset AccountClassAccountTypeJoinSelNoMEM(Int32 trialbalanceid);
        #endregion

        #region Account
        ADODB.Recordset SelectAllAccountsList(Int32 trialbalanceid);
        /// <summary>
        /// TrialBalanceIntId is given first, and AccountCharNo is the account number as text.
        /// </summary>
        ADODB.Recordset SelectAllAccountByAccountCharNo(int TrialBalanceIntId, string AccountCharNo);

        /// <summary>
        /// iSelectedColumnsID selects which columns are returned.
        /// </summary>
        ADODB.Recordset SelectAllChartOfAccountsList(Int32 trialbalanceid, Int32 iSelectedColumnsID);
        /// <summary>
        /// This is the only select in this group without a trial balance ID, so it is not scoped to
        /// a trial balance.
        /// </summary>
        ADODB.Recordset SelectAllTBTypeList();
        ADODB.Recordset SelectAllLeadsheetFormatList(Int32 trialbalanceid);
        /// <summary>
        /// GroupIndexId narrows the groups to a single index.
        /// </summary>
        ADODB.Recordset SelectLeadsheetGroupsList(int TrialBalanceId, int GroupIndexId);
        ADODB.Recordset SelectAllGroupingList(int TrialBalanceIntID);

        #endregion

        #region HelperFunctions

        /// <summary>  
        /// This function seeks records in the given table by the given field names and values.
        /// </summary>    
        /// <param name="sTableName">table name</param>
        /// <param name="sFieldNames">field names</param>
        /// <param name="sFieldValues">field values</param>
        /// <example>
        /// This sample shows how to call the RSSEEK method.
        /// <code>
        /// rsSecCategory = AccessLayer.RSSEEK(sTable, sFldTag, sFldValue);
        /// if (!rsSecCategory.EOF)
        /// {
        ///     retValue = Convert.ToString((rsSecCategory.Fields.Item("OutParm").Value));
        /// }
        /// </code>
        /// </example>
        ADODB.Recordset RSSEEK(string sTableName, string sFieldNames, string sFieldValues);

        /// <summary>   
        /// This function returns 1 if any tax data exists in Grouping and HFTax tables.
        /// </summary>
        /// <returns>1  if any tax data exists
        /// 0 if no data is found.</returns>
        /// <example>
        /// Returns if any tax data or tax entity exists or no data.
        /// <code>
        /// AvailableRowCount = AccessLayer.IsAnyUSTaxExist(TrialBalanceIntID);
        /// </code>
        /// </example> 
        int IsAnyUSTaxExist(int TrialBalanceIntID);

        /// <summary>
        /// This looks up by ID. SelectIdByGrpName does the reverse lookup by name.
        /// </summary>
        ADODB.Recordset SelectGrpNameByID(int TrialBalanceIntID, int GroupingListIntID);
        
        /// <summary>   
        /// This function returns group ID for a given group name.
        /// </summary>
        /// <param name="glName">group name</param>
        /// <returns>group ID for a given group name</returns>
        /// <example>
        /// This sample shows how to call the SelectIdByGrpName method.
        /// <code>
        /// rsGroup = AccessLayer.SelectIdByGrpName(TrialBalanceIntID, vbGroupName);
        /// </code>
        /// </example>
        ADODB.Recordset SelectIdByGrpName(int TrialBalanceIntID, string glName);
        /// <summary>
        /// This is overloaded with the next member, differing only in whether fieldValue is an int
        /// or a string. COM has no overloading, so the type library export keeps one name as it is
        /// and gives the other a decorated name. Inserting a new overload before either one can
        /// change which name a COM client is bound to.
        /// </summary>
        ADODB.Recordset SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, int fieldValue);
        /// <summary>
        /// This is the string-valued overload of SelectCountTableName. For COM clients it is
        /// exported under a decorated name, because the int version comes first in declaration
        /// order.
        /// </summary>
        ADODB.Recordset SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, string fieldValue);
        /// <summary> 
        /// This function selects the Account class with the given abbreviation.
        /// </summary>
        /// <param name="Abbreviation">Abbreviation to be checked</param>
        /// <example>
        /// This sample shows how to call the SelectAccClassByAbbrev method.
        /// <code>
        /// rsTypeDetails = AccessLayer.SelectAccClassByAbbrev(TrialBalanceIntId, "Asset");
        /// if (rsTypeDetails.EOF == false)
        ///     {
        ///         ParamToReturnFunction = true;
        ///         break;
        ///     }
        /// </code>
        /// </example>
        ADODB.Recordset SelectAccClassByAbbrev(int TrialBalanceIntId, string Abbreviation);
        /// <summary>
        /// This returns a bool directly rather than a Recordset, so callers need no EOF check.
        /// </summary>
        bool IsDuplicateClassDesc(int trialBalanceId, string Description);
        bool IsDuplicateClassAbbrev(int TrialBalanceId, string Abbreviation);
        ADODB.Recordset SelectRatioClassByAbbrev(int TrialBalanceIntId, string Abbreviation);
        /// <summary>
        /// This returns true or false for a single class within the given trial balance.
        /// </summary>
        bool IsClassHasRatio(int TrialBalanceId, int AccountClassIntId);
        bool IsDuplicateRatioAbbrev(int TrialBalanceId, string Abbreviation);
        bool IsDuplicateRatioDesc(int TrialBalanceId, string Description);
        /// <summary>
        /// groupingIntID identifies one grouping. The variants below take a groupingListIntID
        /// together with level indexes.
        /// </summary>
        ADODB.Recordset SelectAllGroupingByID(int trialBalanceIntID, int groupingIntID);
        /// <summary>
        /// FirstLevelIndex is passed as a string.
        /// </summary>
        ADODB.Recordset SelectAllGroupingByIDFirstLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex);
        /// <summary>
        /// Both level indexes are strings and are passed together.
        /// </summary>
        ADODB.Recordset SelectAllGroupingByIDFirstLevelSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex, string SecondLevelIndex);
        /// <summary>
        /// This variant filters by the second level index alone.
        /// </summary>
        ADODB.Recordset SelectAllGroupingByIDSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string SecondLevelIndex);
        ADODB.Recordset SelectAllAccountLinksByID(int trialBalanceIntID, int groupingIntID);
        ADODB.Recordset SelectAllMapAccountGroupingByAccountIDGroupingID(int TrialBalanceIntId, int AccountIntID, int GroupingIntId);
        ADODB.Recordset SelectGroupingMapAccountGroupingByAccountIDGroupingListID(int TrialBalanceIntId, int AccountIntID, int GroupingListIntId);
        /// <summary>
        /// m3IntStatus and creationIntYear are stored with the list. GetM3Status and GetVendorYear
        /// read them back by groupingListIntID.
        /// </summary>
        int InsertGroupingList(int trialBalanceIntId, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear);
        /// <summary>
        /// This insert has twenty-one positional parameters, many of them same-typed int or string
        /// flags. Arguments passed in the wrong order compile without error, so the order must be
        /// checked against this declaration.
        /// </summary>
        int InsertGrouping(int trialBalanceIntId, string firstLevelIndex, string secondLevelIndex, string name, int groupingLevel, int groupingListIntID, int sequence, string doNotModifyFlag, int ratioClassIntID, int accountClassIntID, string financialStatementItemFlg, string displayAsLineItemInFinancialStatementFlg, int vendorTypeIntID, string sendDataToTaxFlg, string taxCodeIsOverrideFlg, int propertyNum, int pageNumInTaxReturn, int lineNumInTaxReturn, string workpaperReferenceLink, string optionCode, string groupingIndex);
        void InsertMapAccountGrouping(int trialBalanceIntId, int groupingIntID, int accountIntID);
        /// <summary>
        /// The returned string is the temporary database's name. DropTempDatabase takes that same
        /// name, so callers should keep it to remove the database afterwards.
        /// </summary>
        string CreateTempDatabaseFromBackup(string backupDatabaseFolder, string backupDatabaseFile, int tempTBDatabaseType);
        /// <summary>
        /// tempDatabaseName is expected to be a name returned by CreateTempDatabaseFromBackup.
        /// </summary>
        void DropTempDatabase(string tempDatabaseName);
        int InsertRatioClass(int trialBalanceIntId, string abbreviation, string description, int accountClassIntId);
        /// <summary>
        /// This takes both trialBalanceIntId and an explicit AccountIntId. The flag parameters are
        /// all strings placed next to each other, so swapping two of them still compiles.
        /// </summary>
        int InsertAccount(int trialBalanceIntId, int AccountIntId, string sAccountCharNo, string sDescription, int AccountClassIntID, int RatioClassIntID, int DivisionIntID, int ForeignCurrencyExchangeRateTypeIntID, string AllowDeleteFlg, string IsRoundingAccountFlg, string CurrencySymbol, string SignFlg, string FlipDisplayFlg, string InactiveFlg, string IsRetainedEarningsAccountFlg);
        int InsertAccountClass(int trialBalanceIntId, string abbreviation, string description, int accountTypeIntId, int sequence);
        ADODB.Recordset getGroupsSubgroups(int trialBalanceIntID, int groupingListIntID);
        ADODB.Recordset GetVendorYear(int trialBalanceIntID, int groupingListIntID);
        /// <summary>
        /// This is the UID-keyed form of the grouping select. Its parameter list is the same as
        /// SelectAllGroupingByID.
        /// </summary>
        ADODB.Recordset SelectAllGroupingByUID(int trialBalanceIntID, int groupingIntID);
        /// <summary>
        /// This returns the status as an int rather than a Recordset. GroupingListM3StatusbyGLID
        /// returns the same lookup as a Recordset.
        /// </summary>
        int GetM3Status(int trialBalanceIntID, int groupingListIntID);
        /// <summary>
        /// This is the Recordset form of the status lookup that GetM3Status returns as an int.
        /// </summary>
        ADODB.Recordset GroupingListM3StatusbyGLID(int trialbalanceid, int GroupingListIntID);
        ADODB.Recordset RatioClassAbbrevNameJoinbyRatioClassIntID(int trialbalanceid, string Abbreviation);
        ADODB.Recordset SelectRootNameRatioAccountGroupingByUID(int trialBalanceIntID, int groupingIntID);
        /// <summary>
        /// catId1, catId2 and glSign narrow the columns returned.
        /// </summary>
        ADODB.Recordset GetColumnsByTypeID(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int catId1, int catId2, string glSign);
        ADODB.Recordset GetColumnsViewList(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int viewID);
        ADODB.Recordset GetViewColumnByViewID(int trialBalanceIntID, int viewID);
        ADODB.Recordset GetViewList(int trialBalanceIntID);
        ADODB.Recordset GetViewListByName(int trialBalanceIntID, string name);
        ADODB.Recordset GetWpRefFormula(int trialBalanceIntID, int viewID, int currentColumn);
        
        ADODB.Recordset GetTbType(int trialBalanceIntID);
        ADODB.Recordset GetColumnsPP(int trialBalanceIntID, string tableName, string tableValue, int balanceTypePeriodMappingIntID);
        /// <summary>
        /// This returns a bool for the whole trial balance, taking no column argument.
        /// </summary>
        bool IsBegColumnHidden(int trialBalanceIntID);
        ADODB.Recordset GetColumnsNameByUid(int trialBalanceIntID, int balanceTypePeriodMappingIntID);
        ADODB.Recordset GetColumnsCountByName(int trialBalanceIntID, string tableName, string name, int balanceTypePeriodMappingIntID);
        ADODB.Recordset GetWpRefUIDLinkColumn(int trialBalanceIntID, int viewIntID, int currentColumn, string formula);
        /// <summary>
        /// This is the first of two GetWpRefUID overloads. For COM clients it keeps its plain name
        /// only while it stays declared before the overload without a formula parameter.
        /// </summary>
        ADODB.Recordset GetWpRefUID(int trialBalanceIntID, int currentColumn, string formula);
        /// <summary>
        /// This overload drops the formula argument. It is exported to COM under a decorated name,
        /// so reordering it with the previous member swaps which name a script calls.
        /// </summary>
        ADODB.Recordset GetWpRefUID(int trialBalanceIntID, int currentColumn);
        ADODB.Recordset GetWpRefUIDAbbrev(int trialBalanceIntID, int currentColumn, string formula);
        /// <summary>
        /// Sequence orders the column within the view. The int returned follows the same convention
        /// as the other Insert members.
        /// </summary>
        int InsertViewColumns(int trialBalanceIntId, int viewIntID, int balanceTypePeriodMappingIntID, int Sequence);
        int InsertBalanceTypePeriodMapping(int trialBalanceIntId, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula);
        int InsertViewList(int trialBalanceIntId, string Name, string DoNotDeleteFlg);
        ADODB.Recordset GetViewListByUID(int trialBalanceIntID, int viewIntID);
        ADODB.Recordset GetColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID);
        ADODB.Recordset GetConsolidatedColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID);
        /// <summary>
        /// startPos, sign and fieldName are passed together with the view.
        /// </summary>
        ADODB.Recordset GetUniqueVariance(int trialBalanceIntID, int viewIntID, string sign, string fieldName, int startPos);
        ADODB.Recordset GetBalanceColumns(int trialBalanceIntID);
        ADODB.Recordset RatioClassSelAll(int trialBalanceIntID);
        ADODB.Recordset AccountClassSelAll(int trialBalanceIntID);
        ADODB.Recordset GetColumnPPStart(int trialBalanceIntID, int balanceTypePeriodMappingIntID);
        ADODB.Recordset GetColumnsByBalancetypePP(int trialBalanceIntID, int balanceTypeIntID, int priorPeriodNo);
        /// <summary>
        /// The level indexes are strings, and groupingLevel is an int.
        /// </summary>
        ADODB.Recordset GetSequenceNumber(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, int groupingLevel, string secondLevelIndex);
        /// <summary>
        /// The bounds, the ordering and the sign all arrive as strings, alongside a table name and
        /// a field name.
        /// </summary>
        ADODB.Recordset GetTableInfoByBound(int trialBalanceIntID, string fieldName, string tableName, string lowerBound, string upperBound, string orderBy, string sign);
        /// <summary>
        /// lowerBound and upperBound are ints here. The level-based variant below takes string
        /// index bounds instead.
        /// </summary>
        ADODB.Recordset GetGroupingInfoByBoundSeq(int trialBalanceIntID, int groupingListIntID, int groupingLevel, int lowerBound, int upperBound);
        /// <summary>
        /// There are two pairs of string bounds, R1 and R2, each given as a lower and an upper
        /// value.
        /// </summary>
        ADODB.Recordset GetGroupingInfoByBoundLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel, string lowerBoundR1, string upperBoundR1, string lowerBoundR2, string upperBoundR2);
        ADODB.Recordset SelectAllGroupingByLevel(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string secondLevelIndex);
        /// <summary>
        /// Two pairs of first and second level indexes are passed.
        /// </summary>
        ADODB.Recordset GetGroupSubgroupByBoundSeq(int trialBalanceIntID, int groupingListIntID, int groupingLevel, string firstLevelIndex, string secondLevelIndex, string firstLevelIndex2, string secondLevelIndex2);
        /// <summary>
        /// The header's key is returned as a string, and InsertJournalEntryDetail later takes it as
        /// JournalEntryGuidString. Callers keep this value to attach detail lines.
        /// </summary>
        string InsertJournalEntryHeader(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note);
        /// <summary>
        /// Debit and credit travel as separate doubles rather than one signed amount.
        /// JournalEntryGuidString is the string returned by InsertJournalEntryHeader, so the header
        /// must be inserted first to obtain it.
        /// </summary>
        int InsertJournalEntryDetail(int trialBalanceIntId, string JournalEntryGuidString, int AccountIntID, double dDebit, double dCredit, int M3TypeIntID);
        ADODB.Recordset SelectJESummaryJEDetailAllbyJEType(int TrialBalanceIntId, int JournalEntryTypeIntID);
        ADODB.Recordset SelectBalanceJESummaryDetailByJETypeAccountID(int TrialBalanceIntId, int JournalEntryTypeIntID, int AccountIntId);
        /// <summary>
        /// RoundingFlag is a flag string, in the same form as the IsRoundingAccountFlg value passed
        /// to InsertAccount.
        /// </summary>
        ADODB.Recordset SelectAllAccountByRounding(int TrialBalanceIntId, string RoundingFlag);
        ADODB.Recordset GetCurrentColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID);
        ADODB.Recordset GetDistinctBalanceTypePeriodMappings(int trialBalanceIntID);
        /// <summary>
        /// type selects which amount is returned.
        /// </summary>
        ADODB.Recordset GetAccountBalanceAmount(int trialBalanceIntID, int accountIntID, int balanceTypePeriodMappingIntID, int type);
        ADODB.Recordset GetTbLinkJeDetail(int trialBalanceIntID, int journalEntryDetailIntID);
        ADODB.Recordset GetConfigHeadingBalanceColumns(int trialBalanceIntID);
        /// <summary>
        /// The fund filters default to null, so callers that pass only the grouping list and name
        /// get the call without them. A COM client sees these two parameters as optional, and a
        /// missing argument arrives here as null. Adding, removing or reordering optional
        /// parameters changes the COM signature for every client built against it.
        /// </summary>
        ADODB.Recordset GetAccDetailAccountType(int trialBalanceIntID, int groupingListIntID, string name, string fundLevel = null, string fundID = null);
        ADODB.Recordset GetAccDetailAccountClass(int trialBalanceIntID, int groupingListIntID, string Abbreviation, string fundLevel = null, string fundID = null);
        ADODB.Recordset GetAccDetailRatioClass(int trialBalanceIntID, int groupingListIntID, string Abbreviation, string fundLevel = null, string fundID = null);
        /// <summary>
        /// The sequence bounds are strings, not ints, even though GetGroupingInfoByBoundSeq takes
        /// int bounds. Callers must format the numbers as text before passing them.
        /// </summary>
        ADODB.Recordset GetAccDetailGroup(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string lowerSeqNum, string upperSeqNum, int include, string fundLevel = null, string fundID = null);
        ADODB.Recordset GetAccDetailSubGroup(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string secondLevelIndex, string lowerSeqNum, string upperSeqNum, int include, string fundLevel = null, string fundID = null);
        ADODB.Recordset GetAccDetailAccount(int trialBalanceIntID, string accountCharNo, string lowerBound, string upperBound, int include, string fundLevel = null, string fundID = null);
        ADODB.Recordset GetAccDetailAccountLevel(int trialBalanceIntID, string firstLevelIndex, string lowerBound, string upperBound, int include, string fundLevel = null, string fundID = null);
        ADODB.Recordset GetTrialBalanceLinkFormula(int trialBalanceIntID);
        int InsertTrialBalanceLinkFormula(int trialBalanceIntId, string name, string description, string formula);
        /// <summary>
        /// TransactionDT crosses COM as a Date, and Amount is a double. The returned string is the
        /// entry's key, as with InsertJournalEntryHeader.
        /// </summary>
        string InsertWriteUPJournalEntry(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note);
        /// <summary>
        /// This returns a single int value instead of a Recordset.
        /// </summary>
        int GetColumnPeriodIntNo(int trialBalanceIntID, int balanceTypePeriodMappingIntID);
        ADODB.Recordset GetAccountInfoByBound(int trialBalanceIntID, string balanceName, string tableName, int periodIntNo, string lowerBound, string upperBound);
        /// <summary>
        /// include is a bool here, while the GetAccDetail members take include as an int. A COM
        /// client must pass a Boolean to this member.
        /// </summary>
        ADODB.Recordset GetJournalEntryHeaderByJEUID(int trialBalanceIntID, int journalEntryDetailIntID, int journalEntryTypeIntID, bool include);
        ADODB.Recordset GetAccountWpRefInfoByBound(int trialBalanceIntID, int balanceTypePeriodMappingIntID, string lowerBound, string upperBound);
        /// <summary>
        /// This is the only member here that returns an ADO.NET DataSet instead of an
        /// ADODB.Recordset. COM callers reach it through the managed type's interop wrapper, not as
        /// a native ADO object. Code that treats every result here as a Recordset has to handle
        /// this one separately.
        /// </summary>
        System.Data.DataSet SelectDistinctBalanceColumns(int trialBalanceIntID, int start);
        /// <summary>
        /// orderBy is an int code rather than column text.
        /// </summary>
        ADODB.Recordset ReadTBCollection(int trialBalanceIntId, int orderBy);
        ADODB.Recordset SelectConsRndNearest(int trialBalanceIntId);
        /// <summary>
        /// SubsidiaryDocGuid is a string in the same form passed to InsertConsolidation.
        /// </summary>
        ADODB.Recordset GetConsbySubGuid(int trialBalanceIntId, string SubsidiaryDocGuid);
        /// <summary>
        /// This has the same parameters as InsertBalanceTypePeriodMapping plus an explicit
        /// balanceTypePeriodMappingIntID. It is a separate method name, so COM clients can call
        /// both.
        /// </summary>
        int InsertBalanceTypePeriodMappingByMaxID(int trialBalanceIntId, int  balanceTypePeriodMappingIntID, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula);
        ADODB.Recordset GetSysCurColumns(int trialBalanceIntId);
        ADODB.Recordset GetConsColumnsPP(int trialBalanceIntId, int balanceTypeIntID);
        /// <summary>
        /// There are several adjacent int period numbers (periodIntNo, periodIntID, intYear,
        /// priorYearNo, PeriodNoInYear, priorPeriodNo). Their order must follow this declaration
        /// exactly.
        /// </summary>
        int InsertPeriod(int trialBalanceIntId, int periodTypeIntID, int periodIntNo, int periodIntID, int intYear, int priorYearNo, string currentPeriodFlg, int PeriodNoInYear, string isOpenFlg, int priorPeriodNo);
        int InsertPriorPeriod(int trialBalanceIntId, int priorPeriodNo, string name, string abbreviation);
        /// <summary>
        /// The subsidiary is identified by a GUID string, the same form GetConsbySubGuid looks up.
        /// </summary>
        int InsertConsolidation(int trialBalanceIntId, string SubsidiaryDocGuid, int subsidiaryBalanceTypePeriodMappingIntID, int subsidiaryGroupingListIntID, int consolidateBalanceTypePeriodMappingIntID, int consolidationLevel, string nameInThisTrialBalanceFlg, int noOfPriorPeriodToImport, int sequence, int roundToNearestDigit);
        /// <summary>
        /// This matches InsertGroupingList except that groupingListIntID is supplied by the caller.
        /// </summary>
        int InsertConsGroupingList(int trialBalanceIntId, int groupingListIntID, int vendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear);
        ADODB.Recordset GetPPColumnsByType(int trialBalanceIntID, int balanceTypeIntID);
        ADODB.Recordset GetAllConsAccount(int trialBalanceIntId);
        ADODB.Recordset SelectAllGroupingByIDGrpLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel);
        /// <summary>
        /// newBalanceAmount is a double, like the amounts used for journal entries, so 12345678.91
        /// reaches the database with its cents.
        /// </summary>
        int InsertBalance(int trialBalanceIntId, int accountIntID, int balanceTypePeriodMappingIntID, double newBalanceAmount);
        /// <summary>
        /// This is like InsertViewList, but the caller supplies viewIntID.
        /// </summary>
        int InsertConsViewList(int trialBalanceIntId, int viewIntID, string name, string doNotDeleteFlg);
        int InsertRptLeadSheetFormat(int trialBalanceIntId, int balanceTypePeriodMappingIntID, int referencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula, int sequence, string doNotDeleteFlg, int formatIntID, string blockedFlg, int reportListIntID, string showDetailFlg);
        ADODB.Recordset GetConsCurColumns(int trialBalanceIntId);
        ADODB.Recordset GetColumnsByCategory(int trialBalanceIntID, int typeid);
        ADODB.Recordset GetAccountInfoByUID(int trialBalanceIntID, int accountintid);
        ADODB.Recordset SelectJEDetailAllbyGUID(int trialBalanceIntID, string JournalEntryGUID);
        /// <summary>
        /// This has the same parameter list and string return as InsertJournalEntryHeader. It is a
        /// separate name rather than an overload, so COM clients can call both without name
        /// decoration.
        /// </summary>
        string InsertJournalEntryHeaderSingle(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note);
        /// <summary>
        /// This takes an Access connection string and a SQL Server connection string separately,
        /// along with query and table-creation text. It therefore works outside the connection
        /// opened by ConnOpen or ConnOpenCI.
        /// </summary>
        void BulkInsertFromAccess(string Accessfilepath, string AccessConnStr, string sqlConnectionString, string Accessquery, string sqltempTable, string createTable, string runQuery);
        ADODB.Recordset IsBDetail(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex);
        /// <summary>
        /// This matches InsertWriteUPJournalEntry plus a trailing JournalEntryCharNo. It is a
        /// distinct name, so COM clients keep a stable method name for each form.
        /// </summary>
        string InsertWriteUPJournalEntrySingle(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note, string JournalEntryCharNo);
        /// <summary>
        /// The result is an int rather than a bool.
        /// </summary>
        int HasDuplicateGrouping(int trialBalanceIntID, int groupingListIntID);
        /// <summary>
        /// Each value is paired with a ChgFlg string naming whether that field is being changed.
        /// Every value argument must therefore be supplied even when its flag leaves it unchanged.
        /// transactionDt is a DateTime, which a COM client passes as a Date.
        /// </summary>
        int UpdateWriteUPJournalEntrySingle(int trialBalanceIntId, string journalEntryGUID, int journalEntryTypeIntID, string journalEntryTypeIntIDChgFlg, string journalEntryCharNo, string journalEntryCharNoChgFlg, int accountIntID, string accountIntIDChgFlg, string description, string descriptionChgFlg, DateTime transactionDt, string transactionDtChgFlg, double amount, string amountChgFlg);
        /// <summary>
        /// Most settings here are passed as ints and strings rather than booleans. overwriteTB,
        /// importBookedBalanceFlg and reconsolidationFlg are flag strings in the same style as the
        /// other Flg parameters. The int return is the only status the caller receives.
        /// </summary>
        int ConsolidateImportSubsidiaryTB(int trialBalanceIntId, int subsidiaryTrialBalanceIntId, string subsidiaryTrialBalanceDBName, int subsidiaryBalanceTypeIntIDInSourceTB, int subsidiaryMappingIntIDInConsolidateTB, int maxPriorPeriodNo, int consolidateGroupingListIntID, int subsidiaryGroupingListIntID, int consolidationBasedOnOption, int bookedBalanceMappingIntIDInSourceTB, string overwriteTB, string importBookedBalanceFlg, string reconsolidationFlg);
        #endregion
        #endregion
    }
}
