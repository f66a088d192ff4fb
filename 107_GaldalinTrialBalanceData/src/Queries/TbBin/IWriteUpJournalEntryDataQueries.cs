/*
 * Declares one read of a trial balance's write-up journal entries, with the same shape as
 * GetAllWriteUpJournalEntries on IJournalEntryDataQueries.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IWriteUpJournalEntryDataQueries
    {
        List<WriteUpJournalEntryDataModel> GetAll(TrialBalanceDataModel trialBalance);
    }
}
