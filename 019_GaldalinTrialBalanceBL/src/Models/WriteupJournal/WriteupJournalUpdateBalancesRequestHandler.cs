/*
 * Recomputes account balances from writeup journal entries. After validation confirms that the
 * binder and trial balance exist, each requested account gets the sum of its entries dated within
 * the current period. That sum is written as balance data through the data context's request sink.
 * The period comes from the request's override dates, or from the binder's own dates when no
 * override is given. Once every account is written, the trial balance entity handles the request
 * and the context timestamp is updated.
 */
using System;

using System.Linq;

using Galdalin.CommonLibrary.Infrastructure.Requests;

using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Requests;


namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalUpdateBalancesRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public WriteupJournalUpdateBalancesRequestHandler(IContext entityContext)
        {
            _context = entityContext;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // A request of any other type becomes null here, so Validate rejects it with
            // ArgumentNullException rather than a cast error.
            return Handle(request as WriteupJournalUpdateBalancesRequest);
        }

        public RequestResult Handle(WriteupJournalUpdateBalancesRequest request)
        {
            Validate(request);
            
            // An empty list writes nothing, but UpdateContext still runs.
            foreach (var currentAccountId in request.AccountIds)
            {
                var sum = SumOfEntriesForAccount(request, currentAccountId);
                UpdateDatabase(request, currentAccountId, sum);
            }

            UpdateContext(request);

            return RequestResult.Success;
        }

        public virtual void UpdateContext(WriteupJournalUpdateBalancesRequest request)
        {
            _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid).Handle(request); 
            // This runs only after every account's balance has been written.
            _context.UpdateTimeStamp();
        }

        public virtual decimal SumOfEntriesForAccount(WriteupJournalUpdateBalancesRequest request, int currentAccountId)
        {
            var trialBalance = _context.GetBinder(request.BinderGuid).GetTrialBalance(request.TrialBalanceGuid);

            var cpbDate = GetCurrentPeriodBeginDateTime(request);
            var cpeDate = GetCurrentPeriodEndDate(request);

            // Entries without an account are skipped. Both ends of the range are inclusive, and
            // the end date is pushed to 23:59:59, so entries on the last day count whatever their
            // time up to that second.
            return trialBalance
                .WriteUpJournalEntries
                .Where(e => e.Account != null && e.Account.AccountIntId == currentAccountId)
                .Where(e => e.TransactionDate >= cpbDate && e.TransactionDate <= cpeDate)
                .Sum(e => e.Amount);
        }

        public virtual void Validate(WriteupJournalUpdateBalancesRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            // Both lookups are checked here, so later methods use the results of GetBinder and
            // GetTrialBalance without null checks.
            var binderEntity = _context.GetBinder(request.BinderGuid);
            if (binderEntity == null)
                throw new Exception("Could not find binder");

            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            if (trialBalance == null)
                throw new Exception("Could not find trial balance");
        }

        public virtual DateTime? GetCurrentPeriodEndDate(WriteupJournalUpdateBalancesRequest request)
        {
            DateTime? cpeDate;

            var binder = _context.GetBinder(request.BinderGuid);

            var selectedDate = request.OverrideCurrentPeriodEndDate.HasValue ? request.OverrideCurrentPeriodEndDate : binder.CpeDate;
            if (!selectedDate.HasValue)
                throw new Exception("Binder current period end date was null");
            
            // Only the date part is kept and 23:59:59 is added, so an end of some day at 14:00
            // becomes that same day at 23:59:59.
            cpeDate = selectedDate.Value.Date.Add(new TimeSpan(23, 59, 59));

            return cpeDate;
        }

        public virtual DateTime? GetCurrentPeriodBeginDateTime(WriteupJournalUpdateBalancesRequest request)
        {
            DateTime? cpbDate;

            var binder = _context.GetBinder(request.BinderGuid);

            // Unlike the end date, the begin date keeps its time of day, so it acts as an exact
            // lower bound.
            var selectedDate = request.OverrideCurrentPeriodBeginDate.HasValue ? request.OverrideCurrentPeriodBeginDate : binder.CpbDate;
            if (!selectedDate.HasValue)
                throw new Exception("Binder current period begin date was null");

            cpbDate = selectedDate;

            return cpbDate;
        }

        public virtual void UpdateDatabase(WriteupJournalUpdateBalancesRequest request, int currentAccountId, decimal sum)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            // Each account gets its own insert request carrying the trial balance's data model. An
            // account with no matching entries sums to zero, and that zero is still written.
            var updateRequest = new InsertAccountBalanceDataRequest
            {
                TrialBalance = trialBalance.DataModel,
                AccountId = currentAccountId,
                ColumnId = 2,
                Amount = sum
            };

            _context.TBDataContext.RequestSink.Handle(updateRequest);
        }
    }
}
