/*
 * Adds one subsidiary's M3 journal entry lines to a consolidated trial balance. It loads the
 * subsidiary's trial balance from the context by binder guid and document id, then finds the
 * grouping list the subsidiary names. If that list's M3 status is Created, it calls the account,
 * group and subgroup builders in that order, with the same inputs and journal entry guid.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Infrastructure;
    using System;
    using System.Linq;
    using PostSharp.Patterns.Diagnostics;

    public class M3SubsidiaryJournalEntryLines : IM3SubsidiaryJournalEntryLines
    {
        [Log]
        public M3SubsidiaryJournalEntryLines(
            IContext context,
            IM3JournalEntryLinesForAccounts forAccounts,
            IM3JournalEntryLinesForGroups forGroups,
            IM3JournalEntryLinesForSubGroups forSubgroups)
        {
            _context = context;
            _forAccounts = forAccounts;
            _forGroups = forGroups;
            _forSubgroups = forSubgroups;
        }

        [Log]
        public void AddJournalEntryLines(
            ConsolidatedJournalEntryForM3ProcessRequest request,
            SubsidiaryRequestModel subsidiary,
            ITrialBalanceEntity consolidatedTrialBalance,
            Guid m3JournalEntryGuid)
        {
            // Without a document id the subsidiary trial balance cannot be located, so this fails
            // before any lookup.
            if (!subsidiary.SubsidiaryDocId.HasValue)
            {
                throw new ArgumentException("subsidiary is missing the DocId");
            }

            var binderGuid = request.BinderGuid;
            var subsidiaryTrialBalance = _context.GetTrialBalance(
                binderGuid,
                (AlternateWorkpaperGuid)subsidiary.SubsidiaryDocId.Value);

            // The grouping list is matched by id; no match throws rather than skipping the
            // subsidiary.
            var subsidiaryGroupingList = subsidiaryTrialBalance.GroupingLists.FirstOrDefault(
                gl => gl.Id == subsidiary.GroupingListId);
            if (subsidiaryGroupingList == null)
            {
                throw new ArgumentException("subsidiary grouping list is bad");
            }

            // Any other M3 status adds no lines and returns without error.
            if (subsidiaryGroupingList.M3Status == M3Status.Created)
            {
                _forAccounts.AddM3JournalEntryLinesForAccounts(
                    request,
                    consolidatedTrialBalance,
                    subsidiaryTrialBalance,
                    m3JournalEntryGuid);

                // The group and subgroup builders each return early unless the request has their
                // own consolidation level, so for any request at most one of them writes lines.
                _forGroups.AddM3JouranlEntryLinesForGroups(
                    request,
                    consolidatedTrialBalance,
                    subsidiaryTrialBalance,
                    subsidiaryGroupingList,
                    m3JournalEntryGuid);

                _forSubgroups.AddM3JournalEntryLinesForSubgroups(
                    request,
                    consolidatedTrialBalance,
                    subsidiaryTrialBalance,
                    subsidiaryGroupingList,
                    m3JournalEntryGuid);
            }
        }

        // Private Fields
        private readonly IContext _context;
        private readonly IM3JournalEntryLinesForAccounts _forAccounts;
        private readonly IM3JournalEntryLinesForGroups _forGroups;
        private readonly IM3JournalEntryLinesForSubGroups _forSubgroups;
    }
}
