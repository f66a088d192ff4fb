/*
 * Adds a journal entry with its lines to a trial balance. It validates the whole request through
 * the request sink, then writes the header, each line and the recomputed balances of the touched
 * accounts through the data context's sink. It then applies the request to the in-memory trial
 * balance entity and refreshes quick-link data for the entry number. Invalid requests throw before
 * anything is written. The header must be stored first, because the guid it returns is put on
 * request.Result and used for every line. Accounts touched by the lines are gathered in an
 * instance list that the balance step reads and then clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.Requests;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Model;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class JournalEntryWithLinesAddRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        /// <summary>
        /// Distinct accounts referenced by the current request's lines, filled while the lines are
        /// written and emptied after the balances are computed.
        /// </summary>
        private readonly List<IAccountEntity> _affectedAccounts;


        public JournalEntryWithLinesAddRequestHandler(IContext entityContext)
        {
            _affectedAccounts = new List<IAccountEntity>();

            _entityContext = entityContext;
        }


        public RequestResult Handle(Object request)
        {
            return Handle((JournalEntryWithLinesAddRequest)request);
        }


        private RequestResult Handle(JournalEntryWithLinesAddRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            // Without a trial balance nothing is validated or written, and OK is returned instead
            // of Success.
            if (trialBalance == null)
                return RequestResult.OK;

            ValidateRequest(request);
            // The database writes come before the entity update, so the balance computation reads
            // the entity before this handler applies the request to it.
            UpdateDatabase(trialBalance, request);
            UpdateEntity(trialBalance, request);
            // QuickLink 
            var quickLinkUpdate = new TBQuickLinkUpdate();
            // Quick-link info is loaded for the trial balance's binder and workpaper before the
            // entry number is applied.
            quickLinkUpdate.LoadQuickUpdateInfo(trialBalance.BinderGuid, trialBalance.WorkpaperGuid);
            quickLinkUpdate.UpdateJournalEntry(request.JournalEntryNo);
            return RequestResult.Success;
        }

        private void ValidateRequest(JournalEntryWithLinesAddRequest request)
        {
            var validateRequest = new JournalEntryWithLinesAddValidateRequest()
            {
                AddRequest = request
            };

            _entityContext.RequestSink.Handle(validateRequest);
            // Any invalid result aborts the whole add with an Exception carrying all accumulated
            // messages.
            if (!validateRequest.Result.IsValid)
                throw new Exception(validateRequest.Result.AccumulateMessages());
        }

        private void UpdateDatabase(ITrialBalanceEntity trialBalance, JournalEntryWithLinesAddRequest request)
        {
            UpdateContextHeader(trialBalance, request);

            foreach (var line in request.Lines)
            {
                UpdateContextLine(trialBalance, line, request.Result.JournalEntryGuid);
            }

            UpdateContextAffectedAccountBalances(trialBalance, request.JournalEntryTypeIntId, request);

            _entityContext.UpdateTimeStamp();
        }

        private void UpdateContextHeader(ITrialBalanceEntity trialBalance, JournalEntryWithLinesAddRequest request)
        {
            // Guid.Empty is passed in, and the guid actually assigned is read back from
            // addRequest.Results once the sink has handled the request.
            var addRequest = new JournalEntryHeaderNewDataRequest()
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                JournalEntryGuid = Guid.Empty,

                JournalEntryNo = request.JournalEntryNo,
                JournalEntryTypeIntId = request.JournalEntryTypeIntId,
                Description = request.Description,
                WorkpaperReference = request.WorkpaperReference,
                RecurringOnRollforwardFlg = request.RecurringOnRollforwardFlg,
                EmptyRecurringOnRollForwardFlg = request.EmptyRecurringOnRollForwardFlg,
                ReversingOnRollforwardFlg = request.ReversingOnRollforwardFlg,
                Note = request.Note,
                PeriodIntNo = request.PeriodIntNo,
                PeriodTypeIntId = request.PeriodTypeIntId
            };

            _entityContext.TBDataContext.RequestSink.Handle(addRequest);

            request.Result.JournalEntryGuid = addRequest.Results.JournalEntryGuid;
        }

        private void UpdateContextLine(ITrialBalanceEntity trialBalance, JournalEntryWithLinesAddRequest.JournalEntryLine requestLine, Guid journalEntryGuid)
        {
            // The account is registered before the line is written; an AccountId absent from
            // trialBalance.Accounts makes First throw InvalidOperationException after the header
            // has already been sent.
            AddAffectedAccount(trialBalance, requestLine.AccountId);

            var addRequest = new JournalEntryLineAddDataRequest()
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                JournalEntryGuid = journalEntryGuid,

                AccountIntId = requestLine.AccountId,
                Credit = requestLine.Credit,
                Debit = requestLine.Debit,
                M3Type = requestLine.M3Type,
                JournalEntryLink = requestLine.Link
            };

            _entityContext.TBDataContext.RequestSink.Handle(addRequest);
        }

        private void AddAffectedAccount(ITrialBalanceEntity trialBalance, Int32 accountIntId)
        {
            var affectedAccount = trialBalance.Accounts.First(a => a.AccountIntId == accountIntId);
            AddAffectedAccount(affectedAccount);
        }

        private void AddAffectedAccount(IAccountEntity affectedAccount)
        {
            // Contains keeps the list free of duplicates, so two lines on the same account yield
            // one balance entry.
            if (!_affectedAccounts.Contains(affectedAccount))
                _affectedAccounts.Add(affectedAccount);
        }

        private void UpdateContextAffectedAccountBalances(ITrialBalanceEntity trialBalance, Int32 journalEntryTypeIntId, JournalEntryWithLinesAddRequest request)
        {
            // For entry type id 9998 no balance update is sent, and the method returns before
            // _affectedAccounts is cleared, so those accounts stay in the list.
            if (journalEntryTypeIntId == 9998)
                return;
                
            // The entry type id is also used as the balance-type period mapping id of the bulk
            // update.
            var updateRequest = new BulkBalanceUpdateDataRequest
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                BalanceTypePeriodMappingIntId = journalEntryTypeIntId,

                AccountBalances = new List<BulkBalanceUpdateDataRequest.AccountBalance>()
            };

            foreach (var affectedAccount in _affectedAccounts)
            {
                // Each balance is debit minus credit over the account's lines in all entries of
                // this type held by the entity, plus the new request's lines for it. For example,
                // held lines of 100/0 and 20/0 with a new line of 0/30 give 120 - 30 = 90. The
                // request term applies only when the request's type equals journalEntryTypeIntId,
                // which holds for the call made from UpdateDatabase.
                updateRequest.AccountBalances.Add
                (
                    new BulkBalanceUpdateDataRequest.AccountBalance()
                    {
                        AccountIntId = affectedAccount.AccountIntId,
                        Balance = trialBalance.JournalEntries
                                  .Where(je => je.JournalEntryType.JournalEntryTypeIntId == journalEntryTypeIntId)
                                  .Sum(je => je.Lines.Where(l => l.Account == affectedAccount).Sum(l => l.Debit-l.Credit)) +
                                  (request.JournalEntryTypeIntId == journalEntryTypeIntId
                                      ? request.Lines.Where(l => l.AccountId == affectedAccount.AccountIntId).Sum(l => l.Debit-l.Credit)
                                      : 0)
                    }
                );
            }

            // A request with no lines has no affected accounts, so no bulk request is sent.
            if (updateRequest.AccountBalances.Any())
                _entityContext.TBDataContext.RequestSink.Handle(updateRequest);

            // Emptying the list here keeps this request's accounts out of the next request handled
            // by the same instance.
            _affectedAccounts.Clear();
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, JournalEntryWithLinesAddRequest request)
        {
            // The entity receives the same request object, whose Result.JournalEntryGuid was
            // already set by the header write.
            trialBalance.Handle(request);
        }
    }
}
