/*
 * Posts subsidiary M3 line summaries into a consolidated trial balance as journal entry lines.
 * AddOrUpdateJournalEntryLines resolves each summary's account by character number. The private
 * helper then looks for an existing line under the given journal entry guid with the same account
 * and M3 type. With no match it sends an add request; with a match it sends an update whose
 * amounts combine the old and new values. In both cases debit and credit are netted, so at most
 * one side is non-zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedM3JournalEntryLineEntryUpdater : IUpdateM3JournalEntryLineEntries
    {
        private readonly IContext _context;

        public ConsolidatedM3JournalEntryLineEntryUpdater(IContext context)
        {
            _context = context;
        }

        public void AddOrUpdateJournalEntryLines(ITrialBalanceEntity consolidatedTrialBalance, 
                                                 Guid journalEntryGuid, 
                                                 IEnumerable<M3JournalEntryLineSummary> m3JournalEntries)
        {
            foreach (var m3JournalEntry in m3JournalEntries)
            {
                // Account numbers match by ordinal comparison ignoring case, so "a100" finds
                // "A100"; if several accounts share a number, the first one wins.
                var account = consolidatedTrialBalance.Accounts.FirstOrDefault(a => 
                                            string.Compare(a.AccountCharNo, m3JournalEntry.AccountCharNo, StringComparison.OrdinalIgnoreCase) == 0);

                // Summaries are processed in order, so requests for the summaries before a missing
                // account have already been sent when this throws.
                if (account == null)
                {
                    throw new ArgumentException("cannot find the m3 account in the consolidated trial balance:" + m3JournalEntry.AccountCharNo);
                }

                var consolidatedAccountIntId = account.AccountIntId;

                AddOrUpdateConsolidateJournalEntryLinesForM3(consolidatedTrialBalance, 
                                                             journalEntryGuid, 
                                                             consolidatedAccountIntId, 
                                                             m3JournalEntry.Debit, 
                                                             m3JournalEntry.Credit,
                                                             m3JournalEntry.M3Type); 
            }
        }

        private void AddOrUpdateConsolidateJournalEntryLinesForM3(ITrialBalanceEntity consolidatedTrialBalance, 
                                                         Guid journalEntryGuid, 
                                                         int accountId, 
                                                         decimal debit, 
                                                         decimal credit, 
                                                         short m3Type)
        {
            // Several journal entries may carry the same guid; each is searched, and the loop
            // stops at the first line that matches both the M3 type and the account id.
            var jes = consolidatedTrialBalance.JournalEntries.Where(je => je.JournalEntryGuid == journalEntryGuid).ToList();
            IJournalEntryLineEntity existing = null;
            foreach (var je in jes)
            {
                existing = je.Lines.Where(l=> l.M3Type == m3Type).FirstOrDefault(l => l.Account.AccountIntId == accountId);

                if (existing != null) break;
            }

            if (existing == null)
            {
                // Debit and credit are netted: debit 100 and credit 30 give Debit 70, Credit 0,
                // and equal amounts give zero on both sides.
                var request = new JournalEntryLineAddRequest
                    {
                        BinderGuid = consolidatedTrialBalance.BinderGuid,
                        ConsolidatedDocId = consolidatedTrialBalance.AlternateWorkpaperGuid,
                        ConsolidatedTrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                        AccountId = accountId,
                        Debit = debit > credit ? debit - credit : 0.0M,
                        Credit = credit > debit ? credit - debit : 0.0M,
                        M3Type = m3Type,
                        JournalEntryGuid = journalEntryGuid,
                    };

                _context.RequestSink.Handle(request);
            }
            else
            {
                // Existing amounts are added to the incoming ones before netting. For example, an
                // existing Debit 70 plus an incoming Credit 100 totals 70 against 100, so the
                // update carries Credit 30, Debit 0.
                var totalDebit = existing.Debit + debit;
                var totalCredit = existing.Credit + credit;

                var request = new JournalEntryLineUpdateRequest
                {
                    BinderGuid = consolidatedTrialBalance.BinderGuid,
                    ConsolidatedDocId = consolidatedTrialBalance.AlternateWorkpaperGuid,
                    ConsolidatedTrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    JournalEntryLineId = existing.JournalEntryLineId,
                    AccountId = accountId,
                    Debit = totalDebit > totalCredit ? totalDebit - totalCredit : 0.0M,
                    Credit = totalCredit > totalDebit ? totalCredit - totalDebit : 0.0M,
                    M3Type = m3Type,
                    JournalEntryGuid = journalEntryGuid,
                };

                _context.RequestSink.Handle(request);
                // The update goes to the request sink and is also applied to the in-memory trial
                // balance, after which the context timestamp is refreshed.
                consolidatedTrialBalance.Handle(request);
                _context.UpdateTimeStamp();
            }
        }
    }
}
