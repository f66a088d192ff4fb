/*
 * Builds group-level M3 journal entry line totals from a subsidiary trial balance and writes them
 * into the consolidated trial balance. When the request asks for group consolidation, it loads the
 * subsidiary's M3 lines once. For each group in the subsidiary grouping list, it sums those lines
 * by M3 type under the group's first-level index. It then passes the totals to the updater with
 * the shared journal entry guid.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Galdalin.TrialBalance.BL.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PostSharp.Patterns.Diagnostics;

    public class M3JournalEntryLinesForGroups : IM3JournalEntryLinesForGroups
    {
        [Log]
        public M3JournalEntryLinesForGroups(
            IUpdateM3JournalEntryLineEntries m3JournalEntryLineUpdater,
            ISubsidiaryM3JournalEntryLineQueries subsidiaryM3JournalEntryLineQueries)
        {
            _m3JournalEntryLineUpdater = m3JournalEntryLineUpdater;
            _subsidiaryM3JournalEntryLineQueries = subsidiaryM3JournalEntryLineQueries;
        }

        [Log]
        public void AddM3JouranlEntryLinesForGroups(
            ConsolidatedJournalEntryForM3ProcessRequest request,
            ITrialBalanceEntity consolidatedTrialBalance,
            ITrialBalanceEntity subsidiaryTrialBalance,
            IGroupingListEntity subsidiaryGroupingList,
            Guid journalEntryGuid)
        {
            // Any other consolidation level writes nothing here.
            if (request.ConsolidationLevel != ConsolidationLevels.Group)
            {
                return;
            }

            // The lines are fetched once, outside the loop, so every group filters the same list.
            var subsidiaryM3Lines = _subsidiaryM3JournalEntryLineQueries.SubsidiaryM3JournalEntryLines(
                subsidiaryTrialBalance);

            foreach (var group in subsidiaryGroupingList.Groups)
            {
                var m3LineSummaries = GroupM3JournalEntryLineSummaries(
                    group,
                    subsidiaryM3Lines);

                // This runs for every group, even one whose accounts match no M3 line; the updater
                // then receives an empty sequence.
                _m3JournalEntryLineUpdater.AddOrUpdateJournalEntryLines(
                    consolidatedTrialBalance,
                    journalEntryGuid,
                    m3LineSummaries);
            }
        }

        // Private Methods
        private IEnumerable<M3JournalEntryLineSummary> GroupM3JournalEntryLineSummaries(
            IGroupEntity group,
            List<IJournalEntryLineEntity> m3Lines)
        {
            var groupAccountCharNo = group.FirstLevelIndex;

            var accountIds = group.MappedAccounts
                .Select(ma => ma.AccountIntId)
                .ToList();

            // Keeps lines whose account is mapped to this group and folds them into one summary
            // per M3 type. For example, two type-X lines with debits 10 and 5 and credits 0 and 3
            // become one row with Debit 15 and Credit 3. The sequence is lazy, so the sums are
            // computed when the updater enumerates it.
            return m3Lines
                .Where(m3Entry => accountIds.Contains(m3Entry.Account.AccountIntId))
                .GroupBy(m3Entry => new { m3Entry.M3Type })
                .Select(grp => new M3JournalEntryLineSummary
                {
                    AccountCharNo = groupAccountCharNo,
                    M3Type = grp.Key.M3Type,
                    Debit = grp.Sum(t => t.Debit),
                    Credit = grp.Sum(t => t.Credit)
                }
            );
        }

        // Private Fields
        private readonly IUpdateM3JournalEntryLineEntries _m3JournalEntryLineUpdater;
        private readonly ISubsidiaryM3JournalEntryLineQueries _subsidiaryM3JournalEntryLineQueries;

    }
}
