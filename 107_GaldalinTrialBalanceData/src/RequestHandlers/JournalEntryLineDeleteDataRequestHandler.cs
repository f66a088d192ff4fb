/*
 * Deletes one journal entry line. The trial balance id, the entry's Guid and the detail line id
 * are copied into a detail model, which the journal entry queries use for the delete, and the
 * handler then reports completion.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class JournalEntryLineDeleteDataRequestHandler : IRequestHandler
	{
		readonly IJournalEntryDataQueries _journalEntryDataQueries;

		public JournalEntryLineDeleteDataRequestHandler(IJournalEntryDataQueries journalEntryDataQueries)
		{
			_journalEntryDataQueries = journalEntryDataQueries;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as JournalEntryLineDeleteDataRequest);
		}

		public RequestResult Handle(JournalEntryLineDeleteDataRequest request)
		{
			// A null request, including one of another type turned null by the cast above, throws
			// ArgumentException.
			if(request == null) throw new ArgumentException("request");

            var model = new JournalEntryDetailDataModel
			{
				TrialBalanceIntId = request.TrialBalanceIntId,
				JournalEntryGuid = request.JournalEntryGuid,
				JournalEntryDetailIntId = request.JournalEntryDetailIntId
			};
			_journalEntryDataQueries.DeleteJournalEntryLine(model);

			return RequestResult.Completed;
		}
	}
}
