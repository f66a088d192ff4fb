/*
 * Adds the M3 journal entry lines for one subsidiary of a consolidation request to the
 * consolidated trial balance under a given header Guid.
 */
using System;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public interface IM3SubsidiaryJournalEntryLines
    {
        void AddJournalEntryLines(ConsolidatedJournalEntryForM3ProcessRequest request,
            SubsidiaryRequestModel subsidiary,
            ITrialBalanceEntity consolidatedTrialBalance,
            Guid m3JournalEntryGuid);
    }
}
