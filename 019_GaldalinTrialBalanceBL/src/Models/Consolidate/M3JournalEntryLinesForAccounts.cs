/*
 * Builds per-account M3 summaries from a subsidiary trial balance and hands them to the updater
 * for the consolidated one. AddM3JournalEntryLinesForAccounts does nothing unless the request's
 * consolidation level is Account. Otherwise the subsidiary's M3 lines are fetched through the
 * query object, grouped and summed. The summaries are then passed, with the journal entry guid, to
 * IUpdateM3JournalEntryLineEntries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class M3JournalEntryLinesForAccounts : IM3JournalEntryLinesForAccounts
    {
        private readonly IUpdateM3JournalEntryLineEntries _m3JournalEntryLineUpdater;
        private readonly ISubsidiaryM3JournalEntryLineQueries _subsidiaryM3JournalEntryLineQueries;

        public M3JournalEntryLinesForAccounts(IUpdateM3JournalEntryLineEntries m3JournalEntryLineUpdater, ISubsidiaryM3JournalEntryLineQueries subsidiaryM3JournalEntryLineQueries
                                              )
        {
            _m3JournalEntryLineUpdater = m3JournalEntryLineUpdater;
            _subsidiaryM3JournalEntryLineQueries = subsidiaryM3JournalEntryLineQueries;
        }

        public void AddM3JournalEntryLinesForAccounts(ConsolidatedJournalEntryForM3ProcessRequest request, ITrialBalanceEntity consolidatedTrialBalance,
                                                      ITrialBalanceEntity subsidiaryTrialBalance, Guid journalEntryGuid)
        {
            if (request.ConsolidationLevel != ConsolidationLevels.Account) return;

            var m3JournalEntries = AccountM3JournalEntryLineSummaries(subsidiaryTrialBalance);

            _m3JournalEntryLineUpdater.AddOrUpdateJournalEntryLines(consolidatedTrialBalance, journalEntryGuid, m3JournalEntries);
        }

        private IEnumerable<M3JournalEntryLineSummary> AccountM3JournalEntryLineSummaries(ITrialBalanceEntity subsidiaryTrialBalance)
        {
            // Lines are grouped by Account object and M3 type together. So two lines for one
            // account with debits 50 and 20 and credits 0 and 10 yield one summary of Debit 70,
            // Credit 10. The query is deferred and runs only when the updater enumerates it.
            return _subsidiaryM3JournalEntryLineQueries.SubsidiaryM3JournalEntryLines(subsidiaryTrialBalance)
                                                       .GroupBy(m3Entry => new { m3Entry.Account, m3Entry.M3Type })
                                                       .Select(grp => new M3JournalEntryLineSummary
                                                           {
                                                               AccountCharNo = grp.Key.Account.AccountCharNo,
                                                               M3Type = grp.Key.M3Type,
                                                               Debit = grp.Sum(t => t.Debit),
                                                               Credit = grp.Sum(t => t.Credit)
                                                           });

        }
    }
}
