/*
 * Data access for the grouping lists of one trial balance. It covers listing, naming, sequencing,
 * copying, deleting and backing up lists together with their groupings and account mappings, plus
 * M3 status and tax-year settings. Most members take the trial balance integer id first. Results
 * come back as a DataSet, an int or nothing.
 */
using System;
using System.Data;

namespace Galdalin.TrialBalance.Data.GroupingListOptions
{
    public interface IGroupingListOptionsDal
    {
        /// <summary>
        /// Overloaded by the later SelectCountTableName. This one takes an old id and returns a
        /// DataSet, while the other takes a field name, table name and field value and returns an
        /// int.
        /// </summary>
        DataSet SelectCountTableName(int trialBalanceIntId, int oldUid);
        DataSet DAL_GetGroupingListBySql(int groupingListIntId, int trialBalanceIntId);
        DataSet SelectAllGroupingList(int trialBalanceIntId);
        void DAL_DropAccountGroupingRelatedTempTables();
        /// <summary>
        /// Takes the share path, as do DAL_InsertGroupingAndMapAccountFromTemp and DAL_BackupTB.
        /// The matching drop method takes no arguments.
        /// </summary>
        DataSet DAL_CreateAccountGroupingRelatedTempTables(string sSharePath, int groupingListIntId);
        void DAL_InsertGroupingAndMapAccountFromTemp(int trialBalanceIntId, int oldGroupingListIntId, int newGroupingListIntId, string sSharePath);
        int DAL_GetMaxFieldValueGroupingList(int trialBalanceIntId);
        void DAL_DeleteGroupingList(int trialBalanceIntId, int groupingListIntId);
        /// <summary>
        /// Here, and in UpdateGroupingListName and UpdateGroupingListId, the grouping list id is a
        /// string, while other members take it as an int, so callers must pass it as text.
        /// </summary>
        void DAL_BackupTB(int trialBalanceIntId, string groupingListIntId, string sSharePath);
        void UpdateGroupingListName(int trialBalanceIntId, string groupingListIntId, string groupingListName);
        /// <summary>
        /// Has the same signature as SelectAllGroupingList.
        /// </summary>
        DataSet DAL_SelectAllGroupingList(int trialBalanceIntId);
        int InsertGroupingList(int trialBalanceId, int vendorTypeId, string name, int taxEntityNumber, string selected, int sequence, int m3Status, int creationYear);
        DataSet DAL_GetGroupingListCountByName(int trialBalanceIntId, string groupingListname);
        void DAL_CopyGroupingAndMapAccount(int trialBalanceIntId, int fromGroupingListId, int toGroupingListId);
        DataSet DAL_GetGroupingListBySP(int trialBalanceIntId);
        void UpdateGroupingListSequence(int trialBalanceIntId, int groupingListIntId, int sequence);
        DataSet DAL_SelectIDByGroupName(int trialBalanceIntId, string groupName);
        DataSet DAL_SelectGroupNameByID(int trialBalanceIntId, int groupingListId);
        void UpdateAllJournalEntriesM3TypeToNotApplicable(int trialBalanceIntId);
        void UpdateGroupingListCreationYear(int trialBalanceIntId, int groupingListIntId, int vYear);
        void UpdateGroupingListM3Status(int trialBalanceIntId, int groupingListIntId, int m3Status);
        void UpdateGroupingListId(int trialBalanceIntId, string oldGroupingListIntId, int groupingListId);
        void UpdateM3TypeOnFederalTaxJournalEntries(int groupingListId, int iTax, int taxYear, String filePathToAOPTX, int trialBalanceIntId, string sePassword);
        int DAL_GetVendorYear(int trialBalanceIntId, int groupingListId);
        int InsertConsGroupingList(int trialBalanceId, int groupingListId, int vendorTypeIntId, string trim, int taxEntityNumber, string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear);
        int SelectCountTableName(int trialBalanceId, string fieldName, string tableName, int fieldValue);
        DataSet SelectIdByGrpName(int trialBalanceId, string groupingListName);
        int IsAnyUSTaxExist(int trialBalanceId);
    }
}
