/*
 * Adds or updates the lines of one journal entry, found by Guid in the consolidated trial balance,
 * from a sequence of M3 line summaries.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{

    public interface IUpdateM3JournalEntryLineEntries
    {
        void AddOrUpdateJournalEntryLines(ITrialBalanceEntity consolidatedTrialBalance,
                                          Guid journalEntryGuid,
                                          IEnumerable<M3JournalEntryLineSummary> m3JournalEntries);


    }
}
