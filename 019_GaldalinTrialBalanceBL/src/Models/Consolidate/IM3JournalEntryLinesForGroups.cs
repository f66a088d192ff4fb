/*
 * Adds M3 journal entry lines at group level, taking the subsidiary's grouping list as well as
 * both trial balances and the header Guid.
 */
using System;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IM3JournalEntryLinesForGroups
    {
        void AddM3JouranlEntryLinesForGroups(ConsolidatedJournalEntryForM3ProcessRequest request,
            ITrialBalanceEntity consolidatedTrialBalance,
            ITrialBalanceEntity subsidiaryTrialBalance,
            IGroupingListEntity subsidiaryGroupingList,
            Guid journalEntryGuid);
    }
}
