/*
 * Adds one journal entry line: the request's fields are copied into a new
 * JournalEntryDetailDataModel, the injected journal entry queries insert it, and the detail's
 * JournalEntryDetailIntId is then copied into request.Results for the caller.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class JournalEntryLineAddDataRequestHandler : IRequestHandler
    {
        private readonly IJournalEntryDataQueries _journalEntryDataQueries;

        public JournalEntryLineAddDataRequestHandler(IJournalEntryDataQueries journalEntryDataQueries)
        {
            _journalEntryDataQueries = journalEntryDataQueries;
        }

        public RequestResult Handle(object request)
        {
            // The as cast turns another request type into null, which the guard below rejects.
            return Handle(request as JournalEntryLineAddDataRequest);
        }

        public RequestResult Handle(JournalEntryLineAddDataRequest request)
        {
            if (request == null) throw new ArgumentException("request");

            var detail = new JournalEntryDetailDataModel
            {
                TrialBalanceIntId = request.TrialBalanceIntId,
                JournalEntryGuid = request.JournalEntryGuid,
                AccountIntId = request.AccountIntId,
                Credit = request.Credit,
                Debit = request.Debit,
                M3Type = request.M3Type,
                JournalEntryLink = request.JournalEntryLink
            };

            _journalEntryDataQueries.InsertJournalEntryLine(detail);

            // The id is read from the same detail object after the insert, so it carries whatever
            // InsertJournalEntryLine left on it; Results must not be null here.
            request.Results.JournalEntryDetailIntId = detail.JournalEntryDetailIntId;

            return RequestResult.Completed;
        }
    }
}
