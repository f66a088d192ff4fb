/*
 * Runs a consolidation for a trial balance by passing the same request through five consolidation
 * query calls in a fixed order, then reports completion.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class ConsolidatedConsolidateDataRequestHandler : IRequestHandler
	{
		readonly IConsolidationDataQueries _dataQueries;

		public ConsolidatedConsolidateDataRequestHandler(IConsolidationDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as ConsolidatedConsolidateDataRequest);
		}

		public RequestResult Handle(ConsolidatedConsolidateDataRequest request)
		{
            if(request == null) throw new ArgumentOutOfRangeException("request");

			// The drop comes first, so the create step follows it on every run. Each of the five
			// calls receives the whole request rather than a model built from it.
			_dataQueries.DropConsolidationTempTables(request);
			_dataQueries.CreateConsolidationTempTables(request);
			_dataQueries.AddDataToConsolidationTempTables(request);
			_dataQueries.SynchronizeClasses(request);
			_dataQueries.Consolidate(request);

			return RequestResult.Completed;
		}
	}
}
