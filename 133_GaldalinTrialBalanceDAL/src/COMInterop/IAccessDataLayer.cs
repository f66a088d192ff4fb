/*
 * Declares the contract a trial balance data layer exposes to COM and .NET callers: connection
 * setup and teardown, generic command and stored-procedure calls, and many typed reads and
 * inserts, most keyed first by a trial balance integer ID. Most reads return the
 * ADORecordSetHelper recordset wrapper from UpgradeHelpers, one returns a DataSet, and checks
 * return bool or int. Inserts hand back an int or string key, or nothing. Callers depend only on
 * these signatures, so each parameter's position and type is part of the contract.
 */
using System;
using System.Collections;
using System.Data;
using ADODB;
using UpgradeHelpers.VB6.DB;
using UpgradeHelpers.VB6.DB.ADO;
using System.Runtime.InteropServices;


namespace Galdalin.TrialBalance.DAL.COMInterop
{
    /// <summary>
    /// The Guid fixes the interface ID that COM clients bind to, so changing it makes existing
    /// clients fail to find the interface. Early-bound COM clients also call members by their slot
    /// order, so inserting or reordering members shifts every later slot; new members belong at the
    /// end.
    /// </summary>
    [Guid("C51C1F8E-566E-42c3-9DE4-EDE5ED78F0DF")]
    public interface IAccessDataLayer
    {
        /// <summary>
        /// Takes no arguments, so the returned string comes from state held by the implementing
        /// object rather than from the caller.
        /// </summary>
        string GetConnectionStringCI();

        /// <summary>
        /// The members split into two parallel connection sets, one plain and one with the CI
        /// suffix, each with its own attribute setter, open and close.
        /// </summary>
        void ConnOpen();

        void ConnClose();

        void ConnOpenCI();

        void ConnCloseCI();

        /// <summary>
        /// Takes the provider as an integer plus one complete connection string, whereas
        /// SetConnAttributeCI takes the connection string, user and password as three separate
        /// strings.
        /// </summary>
        void SetConnAttribute(Int32 providerType, string connectionString);

        void SetConnAttributeCI(string Ad_ConnString, string Ad_User, string Ad_Pwd);

        /// <summary>
        /// Takes one string of command text and returns the wrapped recordset; GetConnDataSet is
        /// the same shape on the plain set.
        /// </summary>
        ADORecordSetHelper GetConnDataSetCI(string sqlString);

        /// <summary>
        /// The GetConnDataSetSP family differs only in the count and type of its values: two ints
        /// here, three ints in the Generic variant, one int in OneParm, and three strings in the
        /// two String variants.
        /// </summary>
        ADORecordSetHelper GetConnDataSetSPCI(string sqlString, int iparamID1, int iparamID2);

        /// <summary>
        /// Both lists are passed by ref, so an implementation may replace either list object and
        /// the caller then sees the new one; callers must pass variables, not expressions.
        /// ArrayList holds plain objects, so elements need casting when read back.
        /// </summary>
        ADORecordSetHelper GetRecordsetSetFromStoredProcADODB(string StoredProcedureName, ref ArrayList Fields, ref ArrayList Parameters);

        /// <summary>
        /// ExecuteStoredProcedureADODB has three overloads. C# picks one by argument count, while
        /// COM type library export separates overloads by adding numeric suffixes in declaration
        /// order, so reordering them changes which exported name a COM client reaches.
        /// </summary>
        void ExecuteStoredProcedureADODB(string sqlString, string sParamName1, int iparamID1);

        void ExecuteStoredProcedureADODB(string sqlString, string ParamName1, string PAramName2, int iparamID1, int iParamID2);

        ADORecordSetHelper GetConnDataSetSPStringCI(string sqlString, string iparamID1, string iparamID2, string iparamID3);

        ADORecordSetHelper GetConnDataSetSPCIGeneric(string sqlString, int iparamID1, int iparamID2, int iparamID3);

        ADORecordSetHelper GetConnDataSet(string sqlString);

        ADORecordSetHelper GetConnDataSetSPStringTextCI(string sqlString, string sparamID1, string sparamID2, string sparamID3);

        ADORecordSetHelper GetConnDataSetSPCIOneParm(string sqlString, int iparamID1);

        /// <summary>
        /// Both take the procedure name first, then fixed positional values, five for account
        /// classes and four for ratio classes, and return an Int32.
        /// </summary>
        Int32 InsertAndGetAccountClassNextUID(string StoredProcedureName, Int32 Param1, string Param2, string Param3, Int32 Param4, Int32 Param5);

        Int32 InsertAndGetRatioClassNextUID(string StoredProcedureName, Int32 Param1, string Param2, string Param3, Int32 Param4);

        /// <summary>
        /// From here on most methods take the trial balance ID first. Its spelling varies between
        /// parameters, but its type is always int.
        /// </summary>
        ADORecordSetHelper AccountTypeSelAll(int trialbalanceid);


        ADORecordSetHelper AccountClassSelAbbrevbySequence(int trialbalanceid);

        ADORecordSetHelper AccountRatioClassJoinSelbyAbbrev(int trialbalanceid);

        ADORecordSetHelper AccountClassAccountTypeJoinSelNoMEM(int trialbalanceid);

        ADORecordSetHelper SelectAllAccountsList(int trialbalanceid);

        ADORecordSetHelper SelectAllAccountByAccountCharNo(int TrialBalanceIntId, string AccountCharNo);

        ADORecordSetHelper SelectAllChartOfAccountsList(int trialbalanceid, int iSelectedColumnsID);

        /// <summary>
        /// Unlike its neighbours, takes no trial balance ID, so its result cannot be limited to one
        /// trial balance.
        /// </summary>
        ADORecordSetHelper SelectAllTBTypeList();

        ADORecordSetHelper SelectAllLeadsheetFormatList(Int32 trialbalanceid);

        ADORecordSetHelper SelectLeadsheetGroupsList(int TrialBalanceId, Int32 GroupIndexId);


        ADORecordSetHelper SelectAllGroupingList(int TrialBalanceIntID);

        /// <summary>
        /// The table and fields are named by strings here rather than by a typed method per table.
        /// </summary>
        ADORecordSetHelper RSSEEK(string sTableName, string sFieldNames, string sFieldValues);

        /// <summary>
        /// Returns an int, not a bool like the IsDuplicate checks, so callers test the number.
        /// </summary>
        int IsAnyUSTaxExist(int TrialBalanceIntID);

        ADORecordSetHelper SelectGrpNameByID(int TrialBalanceIntID, int GroupingListIntID);

        ADORecordSetHelper SelectIdByGrpName(int TrialBalanceIntID, string glName);

        /// <summary>
        /// These two overloads differ only in the type of fieldValue. C# picks by the argument's
        /// static type, so 5 and "5" reach different members.
        /// </summary>
        ADORecordSetHelper SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, int fieldValue);

        ADORecordSetHelper SelectCountTableName(int trialBalanceIntID, string fieldName, string tableName, string fieldValue);

        ADORecordSetHelper SelectAccClassByAbbrev(int TrialBalanceIntId, string Abbreviation);

        /// <summary>
        /// The bool checks below take the trial balance ID and the value to test; they report a
        /// result and insert nothing.
        /// </summary>
        bool IsDuplicateClassDesc(int trialBalanceId, string Description);

        bool IsDuplicateClassAbbrev(int TrialBalanceId, string Abbreviation);

        ADORecordSetHelper SelectRatioClassByAbbrev(int TrialBalanceIntId, string Abbreviation);

        bool IsClassHasRatio(int TrialBalanceId, int AccountClassIntId);

        bool IsDuplicateRatioAbbrev(int TrialBalanceId, string Abbreviation);

        bool IsDuplicateRatioDesc(int TrialBalanceId, string Description);

        ADORecordSetHelper SelectAllGroupingByID(int trialBalanceIntID, int groupingIntID);

        ADORecordSetHelper SelectAllGroupingByIDFirstLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex);

        ADORecordSetHelper SelectAllGroupingByIDFirstLevelSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string FirstLevelIndex, string SecondLevelIndex);

        ADORecordSetHelper SelectAllGroupingByIDSecondLevelIndex(int trialBalanceIntID, int groupingListIntID, string SecondLevelIndex);

        ADORecordSetHelper SelectAllAccountLinksByID(int trialBalanceIntID, int groupingIntID);

        ADORecordSetHelper SelectAllMapAccountGroupingByAccountIDGroupingID(int TrialBalanceIntId, int AccountIntID, int GroupingIntId);

        ADORecordSetHelper SelectGroupingMapAccountGroupingByAccountIDGroupingListID(int TrialBalanceIntId, int AccountIntID, int GroupingListIntId);

        /// <summary>
        /// Flags are passed as strings, and the new row's key comes back as an int.
        /// </summary>
        int InsertGroupingList(int trialBalanceIntId, int taxVendorTypeIntID, string sName, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear);

        /// <summary>
        /// Takes 21 positional values. Several neighbours share a type, such as ratioClassIntID and
        /// accountClassIntID or the string flags, so swapping two still compiles and stores the
        /// wrong values.
        /// </summary>
        int InsertGrouping(int trialBalanceIntId, string firstLevelIndex, string secondLevelIndex, string name, int groupingLevel, int groupingListIntID, int sequence, string doNotModifyFlag, int ratioClassIntID, int accountClassIntID, string financialStatementItemFlg, string displayAsLineItemInFinancialStatementFlg, int vendorTypeIntID, string sendDataToTaxFlg, string taxCodeIsOverrideFlg, int propertyNum, int pageNumInTaxReturn, int lineNumInTaxReturn, string workpaperReferenceLink, string optionCode, string groupingIndex);

        void InsertMapAccountGrouping(int trialBalanceIntId, int groupingIntID, int accountIntID);

        /// <summary>
        /// The returned string has the same type as DropTempDatabase's parameter, so the result can
        /// be passed straight to it.
        /// </summary>
        string CreateTempDatabaseFromBackup(string backupDatabaseFolder, string backupDatabaseFile, Int32 tempTBDatabaseType);

        void DropTempDatabase(string tempDatabaseName);

        /// <summary>
        /// Like InsertAccountClass, the caller supplies no key and gets the new int back.
        /// </summary>
        int InsertRatioClass(int trialBalanceIntId, string abbreviation, string description, int accountClassIntId);

        /// <summary>
        /// Takes 15 values. Unlike InsertAccountClass, the caller supplies AccountIntId itself,
        /// next to the string account number.
        /// </summary>
        int InsertAccount(int trialBalanceIntId, int AccountIntId, string sAccountCharNo, string sDescription, int AccountClassIntID, int RatioClassIntID, int DivisionIntID, int ForeignCurrencyExchangeRateTypeIntID, string AllowDeleteFlg, string IsRoundingAccountFlg, string CurrencySymbol, string SignFlg, string FlipDisplayFlg, string InactiveFlg, string IsRetainedEarningsAccountFlg);

        int InsertAccountClass(int trialBalanceIntId, string abbreviation, string description, int accountTypeIntId, int sequence);

        ADORecordSetHelper getGroupsSubgroups(int trialBalanceIntID, int groupingListIntID);

        ADORecordSetHelper GetVendorYear(int trialBalanceIntID, int groupingListIntID);

        ADORecordSetHelper SelectAllGroupingByUID(int trialBalanceIntID, int groupingIntID);

        /// <summary>
        /// Returns the status as a plain int for the same two IDs that GroupingListM3StatusbyGLID
        /// returns as a recordset.
        /// </summary>
        int GetM3Status(int trialBalanceIntID, int groupingListIntID);

        ADORecordSetHelper GroupingListM3StatusbyGLID(int trialbalanceid, int GroupingListIntID);

        ADORecordSetHelper RatioClassAbbrevNameJoinbyRatioClassIntID(int trialbalanceid, string Abbreviation);

        ADORecordSetHelper SelectRootNameRatioAccountGroupingByUID(int trialBalanceIntID, int groupingIntID);

        /// <summary>
        /// Takes two category IDs and a sign passed as a string.
        /// </summary>
        ADORecordSetHelper GetColumnsByTypeID(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int catId1, int catId2, string glSign);

        ADORecordSetHelper GetColumnsViewList(int trialBalanceIntID, int balanceTypePeriodMappingIntID, int viewID);

        ADORecordSetHelper GetViewColumnByViewID(int trialBalanceIntID, int viewID);

        ADORecordSetHelper GetViewList(int trialBalanceIntID);

        ADORecordSetHelper GetViewListByName(int trialBalanceIntID, string name);

        ADORecordSetHelper GetWpRefFormula(int trialBalanceIntID, int viewID, int currentColumn);

        ADORecordSetHelper GetTbType(int trialBalanceIntID);

        ADORecordSetHelper GetColumnsPP(int trialBalanceIntID, string tableName, string tableValue, int balanceTypePeriodMappingIntID);

        bool IsBegColumnHidden(int trialBalanceIntID);

        ADORecordSetHelper GetColumnsNameByUid(int trialBalanceIntID, int balanceTypePeriodMappingIntID);

        ADORecordSetHelper GetColumnsCountByName(int trialBalanceIntID, string tableName, string name, int balanceTypePeriodMappingIntID);

        /// <summary>
        /// The GetWpRefUID overloads differ only in whether a formula string is passed, and the
        /// view variant adds viewIntID before the column.
        /// </summary>
        ADORecordSetHelper GetWpRefUIDLinkColumn(int trialBalanceIntID, int viewIntID, int currentColumn, string formula);

        ADORecordSetHelper GetWpRefUID(int trialBalanceIntID, int currentColumn, string formula);

        ADORecordSetHelper GetWpRefUID(int trialBalanceIntID, int currentColumn);

        ADORecordSetHelper GetWpRefUIDAbbrev(int trialBalanceIntID, int currentColumn, string formula);

        /// <summary>
        /// The three inserts below each return an int key; InsertViewList takes its do-not-delete
        /// flag as a string.
        /// </summary>
        int InsertViewColumns(int trialBalanceIntId, int viewIntID, int balanceTypePeriodMappingIntID, int Sequence);

        int InsertBalanceTypePeriodMapping(int trialBalanceIntId, int ReferencedMappingIntID, int balanceTypeIntID, int priorPeriodNo, string description, string abbreviation, string formula);

        int InsertViewList(int trialBalanceIntId, string Name, string DoNotDeleteFlg);

        ADORecordSetHelper GetViewListByUID(int trialBalanceIntID, int viewIntID);

        ADORecordSetHelper GetColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID);

        ADORecordSetHelper GetConsolidatedColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID);

        /// <summary>
        /// Both the sign and the field name arrive as strings, with an int start position.
        /// </summary>
        ADORecordSetHelper GetUniqueVariance(int trialBalanceIntID, int viewIntID, string sign, string fieldName, int startPos);

        ADORecordSetHelper GetBalanceColumns(int trialBalanceIntID);

        ADORecordSetHelper RatioClassSelAll(int trialBalanceIntID);

        ADORecordSetHelper AccountClassSelAll(int trialBalanceIntID);

        ADORecordSetHelper GetColumnPPStart(int trialBalanceIntID, int balanceTypePeriodMappingIntID);

        ADORecordSetHelper GetColumnsByBalancetypePP(Int32 trialBalanceIntID, Int32 balanceTypeIntID, Int32 priorPeriodNo);

        /// <summary>
        /// Mixes int and Int32, which are the same type, so callers and COM see no difference.
        /// </summary>
        ADORecordSetHelper GetSequenceNumber(int trialBalanceIntID, Int32 groupingListIntID, string firstLevelIndex, Int32 groupingLevel, string secondLevelIndex);

        /// <summary>
        /// Bounds here are strings, while GetGroupingInfoByBoundSeq takes int bounds and
        /// GetGroupingInfoByBoundLevel takes two string ranges.
        /// </summary>
        ADORecordSetHelper GetTableInfoByBound(int trialBalanceIntID, string fieldName, string tableName, string lowerBound, string upperBound, string orderBy, string sign);

        ADORecordSetHelper GetGroupingInfoByBoundSeq(int trialBalanceIntID, int groupingListIntID, int groupingLevel, int lowerBound, int upperBound);

        ADORecordSetHelper GetGroupingInfoByBoundLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel, string lowerBoundR1, string upperBoundR1, string lowerBoundR2, string upperBoundR2);

        ADORecordSetHelper SelectAllGroupingByLevel(int trialBalanceIntID, int groupingListIntID, string firstLevelIndex, string secondLevelIndex);

        ADORecordSetHelper GetGroupSubgroupByBoundSeq(int trialBalanceIntID, int groupingListIntID, int groupingLevel, string firstLevelIndex, string secondLevelIndex, string firstLevelIndex2, string secondLevelIndex2);

        /// <summary>
        /// Returns a string key, the same type InsertJournalEntryDetail takes as
        /// JournalEntryGuidString and SelectJEDetailAllbyGUID takes as its key.
        /// </summary>
        string InsertJournalEntryHeader(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note);

        /// <summary>
        /// Debit and credit are separate double arguments.
        /// </summary>
        int InsertJournalEntryDetail(int trialBalanceIntId, string JournalEntryGuidString, int AccountIntID, double dDebit, double dCredit, int M3TypeIntID);

        ADORecordSetHelper SelectJESummaryJEDetailAllbyJEType(int TrialBalanceIntId, int JournalEntryTypeIntID);

        ADORecordSetHelper SelectBalanceJESummaryDetailByJETypeAccountID(int TrialBalanceIntId, int JournalEntryTypeIntID, int AccountIntId);

        ADORecordSetHelper SelectAllAccountByRounding(int TrialBalanceIntId, string RoundingFlag);

        ADORecordSetHelper GetCurrentColumnsByUID(int trialBalanceIntID, int balanceTypePeriodMappingIntID);

        ADORecordSetHelper GetDistinctBalanceTypePeriodMappings(int trialBalanceIntID);

        ADORecordSetHelper GetAccountBalanceAmount(int trialBalanceIntID, int accountIntID, int balanceTypePeriodMappingIntID, int type);

        ADORecordSetHelper GetTbLinkJeDetail(int trialBalanceIntID, int journalEntryDetailIntID);

        ADORecordSetHelper GetConfigHeadingBalanceColumns(int trialBalanceIntID);

        /// <summary>
        /// The null defaults of fundLevel and fundID are compiled into each caller, so changing a
        /// default needs callers rebuilt before they see it.
        /// </summary>
        ADORecordSetHelper GetAccDetailAccountType(int trialBalanceIntID, Int32 groupingListIntID, string name, string fundLevel = null, string fundID = null);

        ADORecordSetHelper GetAccDetailAccountClass(int trialBalanceIntID, Int32 groupingListIntID, string Abbreviation, string fundLevel = null, string fundID = null);

        ADORecordSetHelper GetAccDetailRatioClass(int trialBalanceIntID, Int32 groupingListIntID, string Abbreviation, string fundLevel = null, string fundID = null);

        /// <summary>
        /// The include argument is an int here, but a bool in GetJournalEntryHeaderByJEUID.
        /// </summary>
        ADORecordSetHelper GetAccDetailGroup(int trialBalanceIntID, Int32 groupingListIntID, string firstLevelIndex, string lowerSeqNum, string upperSeqNum, int include, string fundLevel = null, string fundID = null);

        ADORecordSetHelper GetAccDetailSubGroup(int trialBalanceIntID, Int32 groupingListIntID, string firstLevelIndex, string secondLevelIndex, string lowerSeqNum, string upperSeqNum, int include, string fundLevel = null, string fundID = null);

        ADORecordSetHelper GetAccDetailAccount(int trialBalanceIntID, string accountCharNo, string lowerBound, string upperBound, int include, string fundLevel = null, string fundID = null);

        ADORecordSetHelper GetAccDetailAccountLevel(int trialBalanceIntID, string firstLevelIndex, string lowerBound, string upperBound, int include, string fundLevel = null, string fundID = null);

        ADORecordSetHelper GetTrialBalanceLinkFormula(int trialBalanceIntID);

        int InsertTrialBalanceLinkFormula(int trialBalanceIntId, string name, string description, string formula);

        /// <summary>
        /// DateTime and double are value types, so a transaction date and an amount must always be
        /// supplied.
        /// </summary>
        string InsertWriteUPJournalEntry(int trialBalanceIntId, int WriteUpJournalTypeIntID, int PeriodTypeIntID, int PeriodIntNo, int AccountIntID, string Description, DateTime TransactionDT, double Amount, string WorkpaperReference, string Note);

        int GetColumnPeriodIntNo(int trialBalanceIntID, int balanceTypePeriodMappingIntID);

        ADORecordSetHelper GetAccountInfoByBound(int trialBalanceIntID, string balanceName, string tableName, int periodIntNo, string lowerBound, string upperBound);

        ADORecordSetHelper GetJournalEntryHeaderByJEUID(int trialBalanceIntID, int journalEntryDetailIntID, int journalEntryTypeIntID, bool include);

        ADORecordSetHelper GetAccountWpRefInfoByBound(int trialBalanceIntID, int balanceTypePeriodMappingIntID, string lowerBound, string upperBound);

        /// <summary>
        /// Returns a System.Data.DataSet, an in-memory ADO.NET set, where almost every other read
        /// returns ADORecordSetHelper.
        /// </summary>
        DataSet SelectDistinctBalanceColumns(int trialBalanceIntID, int start);

        ADORecordSetHelper ReadTBCollection(Int32 trialBalanceIntId, Int32 orderBy);

        ADORecordSetHelper SelectConsRndNearest(Int32 trialBalanceIntId);

        ADORecordSetHelper GetConsbySubGuid(Int32 trialBalanceIntId, string SubsidiaryDocGuid);

        /// <summary>
        /// Unlike InsertBalanceTypePeriodMapping, the caller passes balanceTypePeriodMappingIntId
        /// itself along with the column values.
        /// </summary>
        Int32 InsertColumnByMaxId(Int32 trialBalanceIntId, Int32 balanceTypePeriodMappingIntId, Int32 referencedMappingIntId, Int32 balanceTypeIntId, Int32 priorPeriodNo, string description, string abbreviation, string formula);

        ADORecordSetHelper GetSubisidiarySourceColumns(Int32 trialBalanceIntId);

        ADORecordSetHelper GetConsColumnsPP(Int32 trialBalanceIntId, Int32 balanceTypeIntID);

        /// <summary>
        /// Takes ten positional values, with flags as strings and the rest as Int32.
        /// </summary>
        Int32 InsertPeriod(Int32 trialBalanceIntId, Int32 periodTypeIntID, Int32 periodIntNo, Int32 periodIntID, Int32 intYear
            , Int32 priorYearNo, string currentPeriodFlg, Int32 PeriodNoInYear, string isOpenFlg, Int32 priorPeriodNo);

        Int32 InsertPriorPeriod(Int32 trialBalanceIntId, Int32 priorPeriodNo, string name, string abbreviation);

        /// <summary>
        /// Takes ten values; the subsidiary document is named by a string GUID, while the mappings
        /// and grouping list are int IDs.
        /// </summary>
        Int32 InsertConsolidation(Int32 trialBalanceIntId, string subsidiaryDocGuid, Int32 subsidiaryBalanceTypePeriodMappingIntId
            , Int32 subsidiaryGroupingListIntId, Int32 consolidateBalanceTypePeriodMappingIntId, Int32 consolidationLevel, string nameInThisTrialBalanceFlg, Int32 noOfPriorPeriodToImport
            , Int32 sequence, Int32 roundToNearestDigit);

        /// <summary>
        /// Matches InsertGroupingList except that the caller supplies groupingListIntID itself.
        /// </summary>
        Int32 InsertConsGroupingList(Int32 trialBalanceIntId, Int32 groupingListIntID, Int32 vendorTypeIntID, string sName, Int32 taxEntityNumber
            , string selectedGroupingListFlg, Int32 sequence, Int32 m3IntStatus, Int32 creationIntYear);

        ADORecordSetHelper GetPPColumnsByType(Int32 trialBalanceIntID, Int32 balanceTypeIntID);

        ADORecordSetHelper GetAllConsAccount(Int32 trialBalanceIntId);

        ADORecordSetHelper SelectAllGroupingByIDGrpLevel(int trialBalanceIntID, int groupingListIntID, int groupingLevel);

        /// <summary>
        /// The amount is a double, like the journal entry amounts, so 12345678.91 is stored with
        /// its cents.
        /// </summary>
        Int32 InsertBalance(int trialBalanceIntId, int accountIntID, int balanceTypePeriodMappingIntID, double newBalanceAmount);

        /// <summary>
        /// Like InsertConsGroupingList, takes the key (viewIntID) from the caller, unlike
        /// InsertViewList.
        /// </summary>
        Int32 InsertConsViewList(int trialBalanceIntId, int viewIntID, string name, string doNotDeleteFlg);

        /// <summary>
        /// Takes 14 positional values, several ints in a row, so argument order must match exactly.
        /// </summary>
        int InsertRptLeadSheetFormat(int trialBalanceIntId, int balanceTypePeriodMappingIntID, int referencedMappingIntID, int balanceTypeIntID,
            int priorPeriodNo, string description, string abbreviation, string formula, int sequence, string doNotDeleteFlg, int formatIntID, string blockedFlg,
            int reportListIntID, string showDetailFlg);

        ADORecordSetHelper GetConsCurColumns(int trialBalanceIntId);

        ADORecordSetHelper GetColumnsByCategory(int trialBalanceIntID, int typeid);

        ADORecordSetHelper GetAccountInfoByUID(int trialBalanceIntID, int accountintid);

        ADORecordSetHelper SelectJEDetailAllbyGUID(int trialBalanceIntID, string JournalEntryGUID);

        /// <summary>
        /// Has exactly the same parameter list as InsertJournalEntryHeader and also returns a
        /// string.
        /// </summary>
        string InsertJournalEntryHeaderSingle(int trialBalanceIntId, int PeriodTypeIntID, int JournalEntryTypeIntID, int PeriodIntNo, int JournalEntryNo, string Description, string WorkpaperReference, string RecurringOnRollforwardFlg, string ReversingOnRollforwardFlg, string EmptyRecurringOnRollForwardFlg, string Note);

        /// <summary>
        /// Returns nothing, so a caller learns of failure only through an exception.
        /// </summary>
        void BulkInsertFromAccess(string Accessfilepath, string AccessConnStr, string sqlConnectionString, string Accessquery, string sqltempTable, string createTable, string runQuery);

        ADORecordSetHelper IsBDetail(Int32 trialBalanceIntID, Int32 groupingListIntID, string firstLevelIndex);

        /// <summary>
        /// Adds JournalEntryCharNo to InsertWriteUPJournalEntry's list; Int32 and Double are the
        /// same types as int and double there.
        /// </summary>
        string InsertWriteUPJournalEntrySingle(Int32 trialBalanceIntId, Int32 WriteUpJournalTypeIntID, Int32 PeriodTypeIntID, Int32 PeriodIntNo, Int32 AccountIntID
            , string Description, DateTime TransactionDT, Double Amount, string WorkpaperReference, string Note, string JournalEntryCharNo);

        /// <summary>
        /// Returns an Int32 rather than a bool, so callers test the number.
        /// </summary>
        Int32 HasDuplicateGrouping(Int32 trialBalanceIntID, Int32 groupingListIntID);

        /// <summary>
        /// Values come in six pairs, each followed by its string change flag. DateTime and double
        /// cannot be null, so a value must be passed for every pair, flagged or not.
        /// </summary>
        Int32 UpdateWriteUPJournalEntrySingle(Int32 trialBalanceIntId, string journalEntryGUID, Int32 journalEntryTypeIntID
            , string journalEntryTypeIntIDChgFlg, string journalEntryCharNo, string journalEntryCharNoChgFlg, Int32 accountIntID, string accountIntIDChgFlg, string description
            , string descriptionChgFlg, DateTime transactionDt, string transactionDtChgFlg, double amount, string amountChgFlg);

        /// <summary>
        /// Takes 13 values, with the target and subsidiary trial balance IDs adjacent and both int,
        /// so swapping them still compiles; the three option flags are strings.
        /// </summary>
        int ConsolidateImportSubsidiaryTB(int trialBalanceIntId, int subsidiaryTrialBalanceIntId, string subsidiaryTrialBalanceDBName
            , int subsidiaryBalanceTypeIntIDInSourceTB, int subsidiaryMappingIntIDInConsolidateTB, int maxPriorPeriodNo
            , int consolidateGroupingListIntID, int subsidiaryGroupingListIntID, int consolidationBasedOnOption, int bookedBalanceMappingIntIDInSourceTB, string overwriteTB, string importBookedBalanceFlg, string reconsolidationFlg);

        /// <summary>
        /// The third ExecuteStoredProcedureADODB overload, taking only the command string.
        /// </summary>
        void ExecuteStoredProcedureADODB(string sqlString);
    }
}
