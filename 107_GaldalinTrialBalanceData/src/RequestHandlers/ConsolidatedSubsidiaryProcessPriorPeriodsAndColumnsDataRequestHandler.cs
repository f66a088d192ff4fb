/*
 * Passes a subsidiary prior-periods-and-columns request, whole, to the injected consolidation
 * queries' ProcessSubsidiaryPriorPeriodsAndColumns and returns Completed; the untyped overload
 * narrows the type with as and defers to the typed one.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiaryProcessPriorPeriodsAndColumnsDataRequest request)
        {
            // Null here covers both a missing request and one of another type, since the untyped
            // overload converted it with as.
            if (request == null)
                throw new ArgumentOutOfRangeException(nameof(request));

            _dataQueries.ProcessSubsidiaryPriorPeriodsAndColumns(request);
            return RequestResult.Completed;
        }
    }
}
