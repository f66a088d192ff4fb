/*
 * Passes a delete request for one prior period to the consolidation queries'
 * PreconsolAndConsulDelete and reports Completed when that call returns.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequestHandler : IRequestHandler
    {
        public ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // as yields null for both a null and a wrong-type object, so both end in the
            // ArgumentOutOfRangeException of the typed overload rather than an
            // InvalidCastException.
            var consolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest = request as ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest;

            return Handle(consolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest);
        }

        public RequestResult Handle(ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // The request itself is forwarded, and this handler adds no checks beyond the null
            // test.
            _dataQueries.PreconsolAndConsulDelete(request);

            return RequestResult.Completed;
        }

        private readonly IConsolidationDataQueries _dataQueries;
    }
}
