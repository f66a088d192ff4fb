namespace Galdalin.TrialBalance.Data.Requests.WriteupJournal
{
    using System;

    /// <summary>
    /// Identifies one write-up journal entry to remove, by its Guid inside a given trial balance.
    /// </summary>
    public class WriteupJournalEntryDeleteDataRequest
    {
        private long _TrialBalanceIntId;
        /// <summary>
        /// An unset value reads as Guid.Empty, because nothing here requires a value to be given.
        /// </summary>
        private Guid _JournalEntryGuid;

        public WriteupJournalEntryDeleteDataRequest()
        {
        }

        /// <summary>
        /// Internal ID of the trial balance for which the write-up journal will be deleted.
        /// </summary>
        public long TrialBalanceIntId
        {
            get
            {
                return this._TrialBalanceIntId;
            }
            set
            {
                this._TrialBalanceIntId = value;
            }
        }

        /// <summary>
        /// ID of the write-up journal entry to be deleted.
        /// </summary>
        public Guid JournalEntryGuid
        {
            get
            {
                return this._JournalEntryGuid;
            }
            set
            {
                this._JournalEntryGuid = value;
            }
        }
    }
}
