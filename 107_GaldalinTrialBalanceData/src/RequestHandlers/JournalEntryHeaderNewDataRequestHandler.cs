/*
 * Creates a new journal entry header and reports its identifier back through the request. The
 * typed Handle copies the request fields into a header data model and asks the journal-entry
 * queries to insert it. It then writes the returned GUID into request.Results, so callers read the
 * new entry's key from the same request object after Handle returns. A null or differently typed
 * request throws ArgumentException before any insert.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class JournalEntryHeaderNewDataRequestHandler : IRequestHandler
    {
        private readonly IJournalEntryDataQueries _dataQueries;

        public JournalEntryHeaderNewDataRequestHandler(IJournalEntryDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as JournalEntryHeaderNewDataRequest);
        }

        public RequestResult Handle(JournalEntryHeaderNewDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // JournalEntryGuid is set to Guid.Empty rather than taken from the request. The GUID
            // the caller later sees is the one InsertJournalEntryEntry returns.
            var dataModel = new JournalEntryHeaderDataModel
            {
                Description = request.Description,
                EmptyRecurringOnRollForwardFlg = request.EmptyRecurringOnRollForwardFlg,
                JournalEntryGuid = System.Guid.Empty,
                JournalEntryNo = request.JournalEntryNo,
                JournalEntryTypeIntId = request.JournalEntryTypeIntId,
                Note = request.Note,
                PeriodIntNo = request.PeriodIntNo,
                PeriodTypeIntId = request.PeriodTypeIntId,
                RecurringOnRollforwardFlg = request.RecurringOnRollforwardFlg,
                ReversingOnRollforwardFlg = request.ReversingOnRollforwardFlg,
                TrialBalanceIntId = request.TrialBalanceIntId,
                WorkpaperReference = request.WorkpaperReference
            };
            var insertedGuid = _dataQueries.InsertJournalEntryEntry(dataModel);
            // Results must already be non-null on the request. The GUID is assigned into it
            // without a check, so a null Results throws after the insert has run.
            request.Results.JournalEntryGuid = insertedGuid;
            return RequestResult.Completed;
        }
    }
}
