/*
 * Recomputes the write-up current-period balances of every editable write-up trial balance in a
 * binder. Handle resolves the binder, collects its write-up workpapers that are neither in trash
 * or conflict nor read-only, and calls UpdateWriteupBalances for each. That step asks the live
 * edit manager for access, reads the date range of the current write-up column, sums journal entry
 * amounts per account within that range, and sends one bulk balance update for the write-up
 * current period. It then calls the manager's unload for that workpaper. Each step is a protected
 * virtual method, so a subclass can replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.BL.Aspects;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class WriteupTrialBalancesAccountsUpdateHandler : IRequestHandler
    {
        private const int WriteupCurrentPeriodColumnId = 2;

        private readonly IContext _context;
        private readonly ITBLiveEditMgr _liveEditManager;

        public WriteupTrialBalancesAccountsUpdateHandler(IContext entityContext, ITBLiveEditMgr liveEditManager)
        {
            _context = entityContext;
            _liveEditManager = liveEditManager;
        }

        [EntryExitTracing(AttributeExclude = true)]
        public RequestResult Handle(object request)
        {
            // `as` yields null for any other request type, so a wrong type ends in the
            // ArgumentNullException below.
            return Handle(request as WriteupTrialBalancesAccountsUpdate);
        }

        public RequestResult Handle(WriteupTrialBalancesAccountsUpdate request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var binder = _context.GetBinder(request.BinderGuid);
            if (binder == null)
            {
                // An unknown binder guid throws instead of returning Failed.
                throw new ArgumentOutOfRangeException("request");
            }

            var writeupTBs = GetWriteupTrialBalances(binder);
            if (!writeupTBs.Any())
            {
                return RequestResult.Completed;
            }

            foreach (var writeupTb in writeupTBs)
            {
                UpdateWriteupBalances(request, writeupTb);
            }

            return RequestResult.Completed;
        }

        [EntryExitTracing(AttributeExclude = true)]
        protected virtual List<ITrialBalanceEntity> GetWriteupTrialBalances(IBinderEntity binder)
        {
            return
                binder.GetWriteUpTrialBalanceWorkpapers()
                    .Where(tb => !tb.IsInTrashOrConflict && !tb.IsReadOnly)
                    .Select(tb => tb.GetAsTrialBalance())
                    .ToList();
        }

        [EntryExitTracing(AttributeExclude = true)]
        protected virtual void UpdateWriteupBalances(WriteupTrialBalancesAccountsUpdate request, ITrialBalanceEntity writeupTb)
        {
            // When the live edit manager declines, the workpaper is skipped and
            // ProcessUnloadShareTB is not called for it.
            if (!_liveEditManager.ProcessComboBoxShareTB( request.BinderGuid, writeupTb.WorkpaperGuid ))
            {
                return;
            }

            var periodTimes = GetCurrentPeriodDates(writeupTb);
            DateTime currentPeriodBeginDate = periodTimes.Item1;
            DateTime currentPeriodEndDate = periodTimes.Item2;

            var netAccountBalances = ComputeNetWriteupTransactionAccountBalances(writeupTb, currentPeriodBeginDate, currentPeriodEndDate);

            // Only accounts with at least one entry in the period appear in AccountBalances.
            var bulkUpdateCurrentPeriodRequest =
                new BulkBalanceUpdateDataRequest()
                {
                    TrialBalanceIntId = writeupTb.DataModel.TrialBalanceIntId,
                    AccountBalances = netAccountBalances,
                    BalanceTypePeriodMappingIntId = (int)BalanceTypePeriodMappingEntityId.WriteupCurrentPeriod
                };
            _context.TBDataContext.RequestSink.Handle(bulkUpdateCurrentPeriodRequest);

            _liveEditManager.ProcessUnloadShareTB(request.BinderGuid, writeupTb.WorkpaperGuid);
        }

        [EntryExitTracing(AttributeExclude = true)]
        protected virtual Tuple<DateTime, DateTime> GetCurrentPeriodDates(ITrialBalanceEntity writeupTb)
        {
            // First throws InvalidOperationException if the trial balance has no write-up column
            // with PriorPeriodNumber 0.
            var currentTimeColumn = writeupTb.Columns.First(c => c.BalanceType.BalanceTypeIntId == (int)BalanceTypeEntityId.Writeup && c.PriorPeriodNumber == 0);

            // Time of day is dropped, so the range covers whole days.
            DateTime beginDate = currentTimeColumn.PriorPeriod.BeginDate.Date;
            DateTime endDate = currentTimeColumn.PriorPeriod.EndDate.Date;

            return new Tuple<DateTime, DateTime>(beginDate, endDate);
        }

        [EntryExitTracing(AttributeExclude = true)]
        protected virtual List<BulkBalanceUpdateDataRequest.AccountBalance> ComputeNetWriteupTransactionAccountBalances(ITrialBalanceEntity writeupTb, DateTime currentPeriodBeginDate, DateTime currentPeriodEndDate)
        {
            return 
                (from je in writeupTb.WriteUpJournalEntries
                where je.TransactionDate.Date >= currentPeriodBeginDate.Date && je.TransactionDate.Date <= currentPeriodEndDate.Date
                group je by je.Account.AccountIntId into gje
                select new BulkBalanceUpdateDataRequest.AccountBalance { AccountIntId = gje.Key, Balance = gje.Sum(e => e.Amount) }).ToList();
        }
    }
}
