/*
 * Updates a journal entry header by copying the request's fields one to one into a header model
 * and passing it to the journal entry queries, then reporting completion. A null or wrongly typed
 * request raises ArgumentException rather than ArgumentOutOfRangeException.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers {
	public class JournalEntryHeaderUpdateDataRequestHandler : IRequestHandler
	{
        readonly IJournalEntryDataQueries _dataQueries;

		public JournalEntryHeaderUpdateDataRequestHandler(IJournalEntryDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // The as cast turns a request of any other type into null, which the typed overload
            // rejects with ArgumentException.
            return Handle(request as JournalEntryHeaderUpdateDataRequest);
        }

		public RequestResult Handle(JournalEntryHeaderUpdateDataRequest request)
		{
            if(request == null) throw new ArgumentException("request");

			// Every field is copied as is, with no defaulting or checks, so the update query
			// receives exactly the values the caller set on the request.
			var model = new JournalEntryHeaderDataModel
			{
				TrialBalanceIntId = request.TrialBalanceIntId,
				JournalEntryGuid = request.JournalEntryGuid,
				JournalEntryTypeIntId = request.JournalEntryTypeIntId,
				JournalEntryNo = request.JournalEntryNo,
				Description = request.Description,
				WorkpaperReference = request.WorkpaperReference,
				RecurringOnRollforwardFlg = request.RecurringOnRollforwardFlg,
				ReversingOnRollforwardFlg = request.ReversingOnRollforwardFlg,
				EmptyRecurringOnRollForwardFlg = request.EmptyRecurringOnRollForwardFlg,
                PeriodIntNo = request.PeriodIntNo,
                PeriodTypeIntId = request.PeriodTypeIntId,
                Note = request.Note
			};
			_dataQueries.UpdateJournalEntry(model);

			return RequestResult.Completed;
		}
	}
}
