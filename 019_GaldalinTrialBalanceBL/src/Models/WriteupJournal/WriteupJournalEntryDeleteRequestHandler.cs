/*
 * Deletes one write-up journal entry from a trial balance and keeps dependent data in step. The
 * typed Handle validates the request, reads the account of the entry being removed, and loads
 * quick-link update info for the trial balance's workpaper. It registers that account and removes
 * the entry from the data store, then from the in-memory trial balance. It then asks for that
 * account's balances to be recalculated and commits the quick-link update. Every path that does
 * not throw returns RequestResult.Abort.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure.Aspects;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalEntryDeleteRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly ITBQuickLinkUpdate _quickLinkUpdate;

        public WriteupJournalEntryDeleteRequestHandler([NotNull] IContext context, [NotNull] ITBQuickLinkUpdate quickLinkUpdate)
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
            return Handle(request as WriteupJournalEntryDeleteRequest);
        }

        [ExceptionLogAspect]
        [EntryLogAspect]
        [ExitLogAspect]
        public RequestResult Handle([NotNull] WriteupJournalEntryDeleteRequest request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));
            if (!ValidateRequest(request))
            {
                return RequestResult.Abort;
            }

            var tb = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            // First throws InvalidOperationException when no entry has the requested guid; the
            // account is read here, before any deletion, because it is still needed after the
            // entry is removed.
            var account = tb.WriteUpJournalEntries.First(wuje => wuje.JournalEntryGuid == request.EntryGuid).Account;

            // The quick-link calls run in the order load, check, add account, commit; the commit
            // comes only after all data changes.
            _quickLinkUpdate.LoadQuickUpdateInfo(request.BinderGuid, tb.WorkpaperGuid);

            // A No answer returns before UpdateDatabase, so nothing has been deleted or
            // recalculated.
            if (_quickLinkUpdate.CheckCriteria() == EnumMessageResult.No)
            {
                return RequestResult.Abort;
            }

            _quickLinkUpdate.AddAccountToUpdateList(account);

            UpdateDatabase(request);

            // Set after the data-store delete and before the trial balance handles the request, so
            // the flag is already true when UpdateEntity passes the request on.
            request.Results.WasDeleted = true;

            UpdateEntity(request);

            // Only the one account that held the entry is sent for balance recalculation, through
            // the business context's request sink.
            UpdateBalances(request, account);

            _quickLinkUpdate.CommitUpdate();


            return RequestResult.Abort;
        }

        /// <summary>
        /// Hands the delete request to the trial balance's own Handle, then refreshes the context
        /// timestamp.
        /// </summary>
        public virtual void UpdateEntity([NotNull] WriteupJournalEntryDeleteRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            trialBalance.Handle(request);
            _context.UpdateTimeStamp();
        }

        public virtual void UpdateBalances(WriteupJournalEntryDeleteRequest request, BL.Entities.IAccountEntity account)
        {
            var accounts = new WriteupJournalUpdateBalancesRequest
            {
                BinderGuid = request.BinderGuid,
                TrialBalanceGuid = request.TrialBalanceGuid,
                AccountIds = new[] { account.AccountIntId }.ToList()
            };
            _context.RequestSink.Handle(accounts);
        }

        /// <summary>
        /// The stored entry is identified by the trial balance's integer id plus the entry guid,
        /// and the request goes through the data context's sink, not the business context's.
        /// </summary>
        public virtual void UpdateDatabase([NotNull] WriteupJournalEntryDeleteRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            var deleteEntryRequest = new WriteupJournalEntryDeleteDataRequest
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                JournalEntryGuid = request.EntryGuid,
            };
            _context.TBDataContext.RequestSink.Handle(deleteEntryRequest);
        }

        /// <summary>
        /// The quick-link criteria are asked only when the trial balance has at least one write-up
        /// entry; with none, validation passes without asking.
        /// </summary>
        public virtual bool ValidateRequest([NotNull] WriteupJournalEntryDeleteRequest request)
        {
            if (HasAnyWriteupEntries(request) && _quickLinkUpdate.CheckCriteria() == EnumMessageResult.No)
            {
                return false;
            }

            return true;
        }

        public virtual bool HasAnyWriteupEntries([NotNull] WriteupJournalEntryDeleteRequest request)
        {
            return _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid).WriteUpJournalEntries.Any();
        }
    }
}
