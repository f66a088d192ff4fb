/*
 * Applies an edit to one write-up journal entry, which may move it to a different account. The
 * typed Handle remembers the entry's account before the change and writes the new values to the
 * data store. It then applies the request to the in-memory trial balance and recalculates balances
 * for the affected accounts. The old and new accounts are both added to the quick-link update list
 * before a single commit. The entry is looked up again after the update because its Account can
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using Galdalin.TrialBalance.BL.TBTaxLink;


namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalEntryUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly ITBQuickLinkUpdate _quickLinkUpdate;

        public WriteupJournalEntryUpdateRequestHandler([NotNull] IContext context, ITBQuickLinkUpdate quickLinkUpdate)
        {
            _context = context;
            _quickLinkUpdate = quickLinkUpdate;
        }

        [EntryLogAspect]
        [ExitLogAspect]
        [ExceptionLogAspect]
        public RequestResult Handle(object request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            // A request of any other type becomes null through 'as', so the typed overload throws
            // ArgumentNullException.
            return Handle(request as WriteupJournalEntryUpdateRequest);
        }

        [ExceptionLogAspect]
        [EntryLogAspect]
        [ExitLogAspect]
        public RequestResult Handle([NotNull] WriteupJournalEntryUpdateRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            var tb = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            // First throws InvalidOperationException when no entry has the requested guid.
            var entry = tb.WriteUpJournalEntries.First(wuje => wuje.JournalEntryGuid == request.EntryGuid);
            // Captured before UpdateDatabase and UpdateContext, because afterwards the entry may
            // point at a different account.
            var oldAccount = entry.Account;

            _quickLinkUpdate.LoadQuickUpdateInfo(request.BinderGuid, tb.WorkpaperGuid);
            _quickLinkUpdate.AddAccountToUpdateList(oldAccount);

            UpdateDatabase(request);

            UpdateContext(request);

            UpdateBalances(request, oldAccount);

            // Re-read after UpdateContext so the account comes from the updated in-memory entry.
            entry = tb.WriteUpJournalEntries.First(wuje => wuje.JournalEntryGuid == request.EntryGuid);
            var account = entry.Account;
            // Registering both the old and the new account lets a move between accounts refresh
            // quick-link data for each.
            _quickLinkUpdate.AddAccountToUpdateList(account);
            _quickLinkUpdate.CommitUpdate();

            return RequestResult.Abort;
        }

        [EntryLogAspect]
        [ExitLogAspect]
        [ExceptionLogAspect]
        public virtual void UpdateContext([NotNull] WriteupJournalEntryUpdateRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            _context.UpdateTimeStamp();
            trialBalance.Handle(request);
        }

        [EntryLogAspect]
        [ExitLogAspect]
        [ExceptionLogAspect]
        public virtual void UpdateDatabase([NotNull] WriteupJournalEntryUpdateRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            // AccountId must be set here, since its Value is read unconditionally.
            var dataRequest = new WriteupJournalEntryUpdateDataRequest
            {
                AccountId = request.AccountId.Value,
                Amount = request.Amount,
                TransactionDescription = request.TransactionDecription,
                EntryGuid = request.EntryGuid,
                JournalTypeId = request.JournalTypeId,
                ReferenceNumber = request.ReferenceNumber,
                TransactionDate = request.TransactionDate,
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
            };
            _context.TBDataContext.RequestSink.Handle(dataRequest);
        }

        /// <summary>
        /// The new account is read from the in-memory entry, so this must run after UpdateContext
        /// or it would see the old account.
        /// </summary>
        private void UpdateBalances(WriteupJournalEntryUpdateRequest request, IAccountEntity oldAccount)
        {
            var newAccount = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid).WriteUpJournalEntries
                .First(wuje => wuje.JournalEntryGuid == request.EntryGuid).Account;

            // On interface-typed operands == compares references, so the same account held as two
            // distinct objects counts as a change.
            var oldAccountMatching = oldAccount == newAccount; // same account on the line

            List<int> accountIdList;
            // Example: moving an entry from account 101 to 205 sends [205, 101]; changing only the
            // amount on 101 sends [101].
            if (!oldAccountMatching)
            {
                accountIdList = new List<int>
                {
                    newAccount.AccountIntId, oldAccount.AccountIntId
                };
            }
            else
            {
                accountIdList = new List<int>()
                {
                    newAccount.AccountIntId
                };
            }

            var accounts = new WriteupJournalUpdateBalancesRequest
            {
                BinderGuid = request.BinderGuid,
                TrialBalanceGuid = request.TrialBalanceGuid,
                AccountIds = accountIdList
            };
            _context.RequestSink.Handle(accounts);
        }
    }
}
