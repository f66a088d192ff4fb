using Galdalin.TrialBalance.Data.Requests.WriteupJournal;

namespace Galdalin.TrialBalance.Data.DataCommands.TbBin
{
    /// <summary>
    /// Provides data access resources for managing Writeup Journal settings.
    /// </summary>
    public interface IWriteupJournalSettingsDataCommands
    {
        /// <summary>
        /// Delete Writeup Journal setting by JournalId
        /// </summary>
        void DeleteWriteUpJournalSetting(WriteupJournalOptionsDeleteDataRequest request);

        /// <summary>
        /// Insert Writeup Journal setting
        /// </summary>
        void InsertWriteUpJournalSetting(WriteupJournalOptionsAddDataRequest request);
    }
}
