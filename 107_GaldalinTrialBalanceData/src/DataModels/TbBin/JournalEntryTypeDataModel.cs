/*
 * Holds one journal entry type as an id, a name and a last-updated time, each stored as given. The
 * id matches the header model's JournalEntryTypeIntId in name and type.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.TbBin
{
    public class JournalEntryTypeDataModel
    {
        private int mJournalEntryTypeIntId;
        private string mJournalEntryTypeName;
        private DateTime mLastUpdatedDtTm;

        public int JournalEntryTypeIntId { get { return this.mJournalEntryTypeIntId; } set { this.mJournalEntryTypeIntId = value; } }
        public string JournalEntryTypeName { get { return this.mJournalEntryTypeName; } set { this.mJournalEntryTypeName = value; } }
        public DateTime LastUpdatedDtTm { get { return this.mLastUpdatedDtTm; } set { this.mLastUpdatedDtTm = value; } }
    }
}
