/*
 * Write-up journal entry writes: delete, single insert and update, each taking its own request
 * type from the WriteupJournal requests namespace.
 */
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;

namespace Galdalin.TrialBalance.Data.DataCommands.TbBin
{
    public interface IWriteupJournalEntryDetailsDataCommands
    {
        void DeleteWriteUpTransaction(WriteupJournalEntryDeleteDataRequest request);

        void InsertWriteUpJournalEntrySingle(WriteupJournalEntryAddDataRequest request);

        void UpdateWriteUpTransaction(WriteupJournalEntryUpdateDataRequest request);
    }
}
