/*
 * Inserts a placeholder M3 journal entry header for a consolidation request and returns its Guid
 * for the line-adding calls.
 */
using System;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IM3JournalEntryHeader
    {
        Guid InsertM3PlaceHolderJournalEntryHeader(ConsolidatedJournalEntryForM3ProcessRequest request);
    }
}
