/*
 * Builds subgroup-level M3 journal entry line totals for a consolidated trial balance. When the
 * request asks for subgroup consolidation, it loads the subsidiary's M3 lines once. For each
 * group, it first writes one summary per M3 type under the group's first-level index. It then
 * writes one summary per M3 type for each of the group's subgroups under a combined group-subgroup
 * index. Every batch goes to the updater with the same journal entry guid, so the consolidated
 * entry gets both group rows and subgroup rows.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Galdalin.TrialBalance.BL.Entities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PostSharp.Patterns.Diagnostics;

    public class M3JournalEntryLinesForSubGroups : IM3JournalEntryLinesForSubGroups
    {
        [Log]
        public M3JournalEntryLinesForSubGroups(
            IUpdateM3JournalEntryLineEntries m3JournalEntryLineUpdater,
            ISubsidiaryM3JournalEntryLineQueries subsidiaryM3JournalEntryLineQueries)
        {
            _m3JournalEntryLineUpdater = m3JournalEntryLineUpdater;
            _subsidiaryM3JournalEntryLineQueries = subsidiaryM3JournalEntryLineQueries;
        }

        [Log]
        public void AddM3JournalEntryLinesForSubgroups(
            ConsolidatedJournalEntryForM3ProcessRequest request,
            ITrialBalanceEntity consolidatedTrialBalance,
            ITrialBalanceEntity subsidiaryTrialBalance,
            IGroupingListEntity subsidiaryGroupingList,
            Guid journalEntryGuid)
        {
            // Only Subgroup consolidation writes here; other levels return before any lines are
            // loaded.
            if (request.ConsolidationLevel != ConsolidationLevels.Subgroup)
            {
                return;
            }

            var subsidiaryM3Lines = _subsidiaryM3JournalEntryLineQueries
                .SubsidiaryM3JournalEntryLines(subsidiaryTrialBalance);

            foreach (var group in subsidiaryGroupingList.Groups)
            {
                // Group rows are computed inline: filter by the group's mapped account ids, then
                // sum debit and credit per M3 type.
                string groupAccountCharNo = group.FirstLevelIndex;
                var accountIds = group.MappedAccounts
                    .Select(ma => ma.AccountIntId)
                    .ToList();
                var groupAccountResults = subsidiaryM3Lines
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

                // Group totals are written before the subgroup totals, even when no line matches
                // and the sequence is empty.
                _m3JournalEntryLineUpdater.AddOrUpdateJournalEntryLines(
                    consolidatedTrialBalance,
                    journalEntryGuid,
                    groupAccountResults);

                foreach (var subgroup in group.Subgroups)
                {
                    // A subgroup's totals come only from accounts mapped to that subgroup, so an
                    // account mapped only to the group counts toward the group row but not toward
                    // any subgroup row.
                    var accounts = subgroup.MappedAccounts
                        .Select(ma => ma.AccountIntId)
                        .ToList();

                    var resultList = SubgroupM3JournalEntryLineSummaries(
                        group,
                        subgroup,
                        subsidiaryM3Lines,
                        accounts);

                    _m3JournalEntryLineUpdater.AddOrUpdateJournalEntryLines(
                        consolidatedTrialBalance,
                        journalEntryGuid,
                        resultList);
                }
            }
        }

        // Privates
        private IEnumerable<M3JournalEntryLineSummary> SubgroupM3JournalEntryLineSummaries(
            IGroupEntity group,
            ISubgroupEntity subgroup,
            List<IJournalEntryLineEntity> m3Lines,
            List<int> accountIds)
        {
            // Subgroup rows are keyed by both indexes joined with a hyphen, so they stay distinct
            // from the group row. For example, group index 4 and subgroup index 2 give 4-2, while
            // the group row is keyed 4.
            var subgroupAccountCharNo = $"{group.FirstLevelIndex}-{subgroup.SecondLevelIndex}";

            // Produces one summary per M3 type among the subgroup's lines; it is evaluated lazily
            // when the updater enumerates it.
            return m3Lines
                .Where(m3Entry => accountIds.Contains(m3Entry.Account.AccountIntId))
                .GroupBy(m3Entry => new { m3Entry.M3Type })
                .Select(grp => new M3JournalEntryLineSummary
                {
                    AccountCharNo = subgroupAccountCharNo,
                    M3Type = grp.Key.M3Type,
                    Debit = grp.Sum(t => t.Debit),
                    Credit = grp.Sum(t => t.Credit)
                }
            );
        }

        // Privates
        private readonly IUpdateM3JournalEntryLineEntries _m3JournalEntryLineUpdater;
        private readonly ISubsidiaryM3JournalEntryLineQueries _subsidiaryM3JournalEntryLineQueries;

    }
}
