/*
 * Forwards a range delete request to the consolidation queries' PreconsolAndConsulRangeDelete and
 * reports Completed once that call returns.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedPreconsolAndConsulRangeDeleteDataRequestHandler : IRequestHandler
    {
        public ConsolidatedPreconsolAndConsulRangeDeleteDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // A null or wrong-type object becomes null here and is rejected by the typed overload
            // with ArgumentOutOfRangeException.
            var consolidatedPreconsolAndConsulRangeDeleteDataRequest = request as ConsolidatedPreconsolAndConsulRangeDeleteDataRequest;

            return Handle(consolidatedPreconsolAndConsulRangeDeleteDataRequest);
        }

        public RequestResult Handle(ConsolidatedPreconsolAndConsulRangeDeleteDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // Any exception from the queries propagates out of Handle, so Completed is returned
            // only after the delete call finishes.
            _dataQueries.PreconsolAndConsulRangeDelete(request);

            return RequestResult.Completed;
        }

        private readonly IConsolidationDataQueries _dataQueries;
    }
}
