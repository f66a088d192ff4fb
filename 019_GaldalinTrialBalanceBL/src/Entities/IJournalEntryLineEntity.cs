/*
 * Declares one journal entry line: parent entry and its guid, line id, account, debit, credit,
 * M3Type code, link and update time.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IJournalEntryLineEntity
    {
        IJournalEntryEntity JournalEntry { get; }
        int JournalEntryLineId { get; }
        Guid JournalEntryGuid { get; }
        IAccountEntity Account { get; }
        decimal Debit { get; }
        decimal Credit { get; }
        short M3Type { get; }
        string Link { get; }
        DateTime LastUpdatedDtTm { get; }
    }
}
