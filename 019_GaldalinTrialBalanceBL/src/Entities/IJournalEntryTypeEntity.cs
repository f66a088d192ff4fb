/*
 * Declares a journal entry type as an id, a name and an update time.
 */
using System;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IJournalEntryTypeEntity
    {
        int JournalEntryTypeIntId { get; }
        string JournalEntryTypeName { get; }
        DateTime LastUpdatedDtTm { get; }
    }
}
