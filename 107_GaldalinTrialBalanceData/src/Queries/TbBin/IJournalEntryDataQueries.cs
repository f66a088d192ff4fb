/*
 * Declares journal entry data access for a trial balance: reads of types, headers, lines and
 * write-up entries, and inserts, updates and deletes for headers and lines.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IJournalEntryDataQueries
    {
        List<JournalEntryTypeDataModel> GetAllTypes(TrialBalanceDataModel trialBalance);
        List<JournalEntryDetailDataModel> GetAllLines(TrialBalanceDataModel trialBalance);
        /// <summary>
        /// Narrows GetAllLines to the lines of one header, while the overload above takes only the
        /// trial balance.
        /// </summary>
        List<JournalEntryDetailDataModel> GetAllLines(TrialBalanceDataModel trialBalance, JournalEntryHeaderDataModel journalEntryHeader);
        List<JournalEntryHeaderDataModel> GetAll(TrialBalanceDataModel trialBalance);
        List<WriteUpJournalEntryDataModel> GetAllWriteUpJournalEntries(TrialBalanceDataModel trialBalance);
        /// <summary>
        /// Inserting a header returns a Guid, but inserting a line returns nothing.
        /// </summary>
        Guid InsertJournalEntryEntry(JournalEntryHeaderDataModel dataModel);
        void UpdateJournalEntry(JournalEntryHeaderDataModel dataModel);
        void InsertJournalEntryLine(JournalEntryDetailDataModel dataModel);
        void UpdateJournalEntryLine(JournalEntryDetailDataModel dataModel);
        void DeleteJournalEntryLine(JournalEntryDetailDataModel dataModel);
        void DeleteJournalEntryHeader(JournalEntryHeaderDataModel dataModel);
        void DeleteJournalEntry(JournalEntryHeaderDataModel model);
        void DeleteAllJournalEntries(TrialBalanceDataModel dataModel);
        /// <summary>
        /// Takes the caller's open connection and transaction, so the delete can share that
        /// transaction with other work. The trial balance is passed as its integer id rather than
        /// as a model.
        /// </summary>
        void DeleteAllJournalEntries(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId);
        void UpdateFederalTaxJournalEntriesM3Type(UpdateFederalTaxJournalEntriesM3TypeRequest request);
    }
}
