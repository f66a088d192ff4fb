/*
 * Writes grouping list option changes through the data layer, scoping each trial-balance-level
 * call with the trial balance id fixed at construction. Most methods are single pass-throughs; the
 * rest escape names for SQL before they reach the data layer, look up ids or vendor years through
 * the query object, and write derived values back. Inserting a row takes two steps: the row is
 * stored with its own creation year, then that year is replaced by the vendor year queried for its
 * vendor type, both in storage and on the row.
 */
using System;
using System.Data;
using Galdalin.TrialBalance.Data.GroupingListOptions;
using Galdalin.TrialBalance.BL.Models.Integration;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class Saver : ISaveGroupingListOptions
    {
        private readonly IGroupingListOptionsDal _dal;
        private readonly IWrapGlobalFunctions _globalFunctions;
        private readonly IQueryGroupingListOptions _queries;
        private readonly IWrapSEPassword _sePassword;
        private readonly int _trialBalanceId;

        public Saver(int trialBalanceId, IGroupingListOptionsDal dal, IQueryGroupingListOptions queries, IWrapSEPassword sePassword, IWrapGlobalFunctions globalFunctions)
        {
            _trialBalanceId = trialBalanceId;
            _dal = dal;
            _queries = queries;
            _sePassword = sePassword;
            _globalFunctions = globalFunctions; 
        }

        public void UpdateGroupingListSequence(int groupingListId, int sequence)
        {
            _dal.UpdateGroupingListSequence(_trialBalanceId, groupingListId, sequence);
        }

        public void CopyGroupingAndMapAccount(int fromGroupingListId, int toGroupingListId)
        {
            _dal.DAL_CopyGroupingAndMapAccount(_trialBalanceId, fromGroupingListId, toGroupingListId);
        }

        public void UpdateGroupingListName(int id, string name)
        {
            // Escaping happens here rather than in the caller, so callers pass the raw name; the
            // id goes to the data layer as a string.
            name = _globalFunctions.EscapeForSql(name);
            _dal.UpdateGroupingListName(_trialBalanceId, Convert.ToString(id), name);
        }

        public void UpdateGroupingListCreationYear(int groupingListId, int vendorYear)
        {
            _dal.UpdateGroupingListCreationYear(_trialBalanceId, groupingListId,  vendorYear);
        }

        public void InsertConsGroupingList(DataRow row)
        {
            var id = row.GetId();
            var vendorTypeId = row.GetVendorTypeId();
            var taxEntityNumber = row.GetTaxEntityNumber();
            var creationYear = row.GetCreationYear();
            // Trimming here, and again in the private overload after escaping, keeps surrounding
            // whitespace out of the stored name.
            var groupingListName = row.GetName().Trim();

            // The name is escaped once, in the private overload, before it reaches the data layer.

            InsertConsGroupingList(id, vendorTypeId, groupingListName, taxEntityNumber, row.GetRowIsSelected(), row.GetSequence(), row.GetM3Status(), creationYear);

            // The creation year read from the row is stored first and then overwritten by the year
            // queried for its vendor type; a row carrying year 0, for example, ends with the
            // vendor's year both in storage and on the row.
            var actualVendorYear = _queries.GetVendorYear(vendorTypeId);
            // The id argument passed here is the row's grouping list id.
            UpdateGroupingListCreationYear(id, actualVendorYear);
            row.SetCreationYear(actualVendorYear);
        }

        public void UpdateGroupingListId(DataRow activeRow)
        {
            var currentGroupingListName = activeRow.GetName();

            var oldId = activeRow.GetId();
            // The target id is looked up by the row's current name rather than read from the row;
            // when it equals the row's id, no data-layer call is made.
            var newId = _queries.GetGroupingListOptionsIdByName(currentGroupingListName);

            if (newId != oldId)
            {
                // The new id is formatted with the invariant culture, so the string does not vary
                // with regional settings, while the old id is passed as an int.
                _dal.UpdateGroupingListId(_trialBalanceId, newId.ToString(System.Globalization.CultureInfo.InvariantCulture), oldId);
            }
        }

        public DataSet CreateAccountGroupingRelatedTempTables(string sharePath, int intOldId)
        {
            return _dal.DAL_CreateAccountGroupingRelatedTempTables(sharePath, intOldId);
        }

        public void DeleteGroupingList(int groupingListId)
        {
            _dal.DAL_DeleteGroupingList(_trialBalanceId, groupingListId);
        }

        public void UpdateM3TypeOnFederalTaxJournalEntries(int groupingListId, int taxEntityNumber, int vendorDecadeAndYear, string aoptxFilePath, string sePassword)
        {
            _dal.UpdateM3TypeOnFederalTaxJournalEntries(groupingListId, taxEntityNumber, vendorDecadeAndYear, aoptxFilePath, _trialBalanceId, _sePassword.Get());
        }

        public void UpdatedAllJournalEntriesM3TypeToNotApplicable()
        {
            _dal.UpdateAllJournalEntriesM3TypeToNotApplicable(_trialBalanceId);
        }

        public void InsertGroupingAndMapAccountFromTemp(int oldId, int newId, string sharePath)
        {
            _dal.DAL_InsertGroupingAndMapAccountFromTemp(_trialBalanceId, oldId, newId, sharePath);
        }

        public void DropAccountGroupingRelatedTempTables()
        {
            _dal.DAL_DropAccountGroupingRelatedTempTables();
        }

        public void BackupTrialBalance(int groupingListId, string sharePath)
        {
            _dal.DAL_BackupTB(_trialBalanceId, Convert.ToString(groupingListId), sharePath);
        }

        public void UpdateM3Status(int groupingListId, int m3Status)
        {
            _dal.UpdateGroupingListM3Status(_trialBalanceId, groupingListId, m3Status);
        }

        //Private Methods
        private void InsertConsGroupingList(int groupingListId, int vendorTypeIntId, string groupingListName, int taxEntityNumber,
            string selectedGroupingListFlg, int sequence, int m3IntStatus, int creationIntYear)
        {
            // Escaping comes before the trim, so trailing spaces are removed from the escaped text
            // rather than from the raw name.
            groupingListName = _globalFunctions.EscapeForSql(groupingListName);

            _dal.InsertConsGroupingList(_trialBalanceId, groupingListId, vendorTypeIntId, groupingListName.Trim(), taxEntityNumber, selectedGroupingListFlg, sequence, m3IntStatus, creationIntYear);
        }
    }
}
