using Galdalin.TrialBalance.Data.DataModels.TbBin;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Queries
{
    /// <summary>
    /// Builds journal entry line entities for one header, either from stored detail rows or from
    /// rows the caller already loaded.
    /// </summary>
    public interface IJournalEntryEntityQueries
    {
        /// <summary>
        /// Gets All the lines from a journal entry
        /// </summary>
        /// <param name="journalEntryEntity">Journal entry the lines correspond to</param>
        /// <param name="journalEntryHeaderDataModel">Journal entry data model the lines correspond to</param>
        List<IJournalEntryLineEntity> AllLines(IJournalEntryEntity journalEntryEntity,
            JournalEntryHeaderDataModel journalEntryHeaderDataModel);


        /// <summary>
        /// Gets All the lines from a journal entry
        /// </summary>
        /// <param name="journalEntryEntity">Journal entry the lines correspond to</param>
        /// <param name="journalEntryHeaderDataModel">Journal entry data model the lines correspond to</param>
        /// <param name="journalEntryLineDataModels">Journal entry detail data model list</param>
        List<IJournalEntryLineEntity> AllLines(IJournalEntryEntity journalEntryEntity,
            JournalEntryHeaderDataModel journalEntryHeaderDataModel,
            List<JournalEntryDetailDataModel> journalEntryLineDataModels);
    }
}
