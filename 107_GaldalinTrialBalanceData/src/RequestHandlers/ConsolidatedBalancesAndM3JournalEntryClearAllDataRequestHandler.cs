/*
 * Clears consolidation results for one trial balance in three fixed steps: it deletes subsidiary
 * balances, sets the request's column balance to zero, then deletes the named journal entry. Each
 * step builds its own small model keyed by the same trial balance id.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers {
	public class ConsolidatedBalancesAndM3JournalEntryClearAllDataRequestHandler : IRequestHandler
	{
		readonly IJournalEntryDataQueries _journalEntryQueries;
		readonly IConsolidationDataQueries _consolidatedQueries;

		public ConsolidatedBalancesAndM3JournalEntryClearAllDataRequestHandler(IJournalEntryDataQueries journalEntryQueries, IConsolidationDataQueries consolidatedQueries)
		{
			_journalEntryQueries = journalEntryQueries;
			_consolidatedQueries = consolidatedQueries;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as ConsolidatedBalancesAndM3JournalEntryClearAllDataRequest);
		}

		public RequestResult Handle(ConsolidatedBalancesAndM3JournalEntryClearAllDataRequest request)
		{
            if(request == null) throw new ArgumentOutOfRangeException("request");

			var tb = new TrialBalanceDataModel
			{
				TrialBalanceIntId = request.TrialBalanceId
			};
			// The steps run strictly in sequence. If this query throws, the column reset and the
			// journal entry delete below are never reached.
			_consolidatedQueries.DeleteSubsidiaryBalances(tb);

			var column = new ColumnDataModel
			{
				TrialBalanceId = request.TrialBalanceId,
				Id = request.ColumnId
			};
			_consolidatedQueries.SetCurrentColumnBalanceToZero(column);

			var model = new JournalEntryHeaderDataModel
			{
				TrialBalanceIntId = request.TrialBalanceId,
				JournalEntryNo = request.JournalEntryNo
			};
			_journalEntryQueries.DeleteJournalEntry(model);

			return RequestResult.Completed;
		}
	}
}
