/*
 * Adds M3 journal entry lines at account level for one subsidiary trial balance into the
 * consolidated one. The lines go under the header Guid passed in.
 */
using System;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IM3JournalEntryLinesForAccounts
    {
        void AddM3JournalEntryLinesForAccounts(ConsolidatedJournalEntryForM3ProcessRequest request,
            ITrialBalanceEntity consolidatedTrialBalance,
            ITrialBalanceEntity subsidiaryTrialBalance,
            Guid journalEntryGuid);
    }
}
