/*
 * Updates one journal entry line by copying the request's account, debit, credit and link fields
 * into a detail data model and handing it to UpdateJournalEntryLine. The object overload casts
 * with as, so a null or differently typed request throws ArgumentException in the typed overload.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class JournalEntryLineUpdateDataRequestHandler : IRequestHandler
    {
        private readonly Queries.TbBin.IJournalEntryDataQueries _journalEntryDataQueries;

        public JournalEntryLineUpdateDataRequestHandler(Queries.TbBin.IJournalEntryDataQueries journalEntryDataQueries)
        {
            _journalEntryDataQueries = journalEntryDataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as JournalEntryLineUpdateDataRequest);
        }

        public RequestResult Handle(JournalEntryLineUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // Debit and Credit are both copied exactly as given. Nothing here checks their values
            // or sign, so any such rule lies with the caller or the query.
            var dataModel = new DataModels.TbBin.JournalEntryDetailDataModel
            {
                TrialBalanceIntId = request.TrialBalanceIntId,
                AccountIntId = request.AccountIntId,
                Credit = request.Credit,
                Debit = request.Debit,
                JournalEntryDetailIntId = request.JournalEntryDetailIntId,
                JournalEntryGuid = request.JournalEntryGuid,
                M3Type = request.M3Type,
                JournalEntryLink = request.JournalEntryLink
            };
            _journalEntryDataQueries.UpdateJournalEntryLine(dataModel);
            return RequestResult.Completed;
        }
    }
}
