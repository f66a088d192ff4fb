/*
 * Write-up journal type writes: delete, update and insert, each taking a dedicated request type
 * from the WriteupJournal requests namespace.
 */
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;

namespace Galdalin.TrialBalance.Data.DataCommands.TbBin
{
    public interface IWriteupJournalTypeDataCommands
    {
        void DeleteWriteUpJournalType(WriteupJournalTypeDeleteDataRequest request);

        void UpdateWriteUpJournalType(WriteupJournalTypeUpdateDataRequest request);

        void InsertWriteUpJournalType(WriteupJournalTypeAddDataRequest request);
    }
}
