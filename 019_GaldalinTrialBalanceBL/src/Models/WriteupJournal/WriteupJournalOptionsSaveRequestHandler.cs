/*
 * Saves the write-up journal option settings for one journal type of a trial balance. The typed
 * Handle first rewrites the stored options by deleting those for that trial balance and journal
 * type, then adding a row with the new settings. It then refreshes the context timestamp and
 * passes the request to the in-memory trial balance. Every path that does not throw returns
 * RequestResult.Abort.
 */
using System;
using JetBrains.Annotations;
using Galdalin.CommonLibrary.Infrastructure.Logging;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure.Aspects;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalOptionsSaveRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public WriteupJournalOptionsSaveRequestHandler(IContext context)
        {
            _context = context;
        }

        [ExceptionLogAspect]
        public RequestResult Handle(object request)
        {
            if (request == null) throw new ArgumentNullException(nameof(request));

            // A request of any other type becomes null through 'as' and is rejected by the typed
            // overload.
            return Handle(request as WriteupJournalOptionsSaveRequest);
        }

        [ExceptionLogAspect]
        [EntryLogAspect]
        [ExitLogAspect]
        public RequestResult Handle([NotNull] WriteupJournalOptionsSaveRequest request)
        {
            if (request == null) throw new ArgumentOutOfRangeException(nameof(request));

            // The data store is written first; if either data request throws, UpdateContext is
            // never reached and the in-memory trial balance keeps its old options.
            UpdateDatabase(request);

            UpdateContext(request);

            return RequestResult.Abort;
        }

        [EntryLogAspect]
        [ExitLogAspect]
        [ExceptionLogAspect]
        public virtual void UpdateContext([NotNull] WriteupJournalOptionsSaveRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            _context.UpdateTimeStamp();
            trialBalance.Handle(request);
        }

        [EntryLogAspect]
        [ExitLogAspect]
        [ExceptionLogAspect]
        public virtual void UpdateDatabase([NotNull] WriteupJournalOptionsSaveRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            // Delete-then-add lets the same save work whether or not options were already stored
            // for this journal type.
            var deleteRequest = new WriteupJournalOptionsDeleteDataRequest
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                JournalTypeId = request.JournalTypeId
            };
            _context.TBDataContext.RequestSink.Handle(deleteRequest);

            var addRequest = new WriteupJournalOptionsAddDataRequest
            {
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                JournalTypeId = request.JournalTypeId,
                AccountSetting = (int)request.AccountSetting,
                DateSetting = (int)request.DateSetting,
                ReferenceSetting = (int)request.ReferenceSetting,
                SpecificDate = request.SpecificDate
            };
            _context.TBDataContext.RequestSink.Handle(addRequest);
        }
    }
}
