/*
 * Inserts a prior period model taken from the request through the prior period queries, and
 * reports Completed.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedPriorPeriodInsertDataRequestHandler : IRequestHandler
    {
        public ConsolidatedPriorPeriodInsertDataRequestHandler(IPriorPeriodDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // Wrong-type and null objects both reach the typed overload as null and throw
            // ArgumentOutOfRangeException.
            var consolidatedPriorPeriodInsertDataRequest = request as ConsolidatedPriorPeriodInsertDataRequest;

            return Handle(consolidatedPriorPeriodInsertDataRequest);
        }

        public RequestResult Handle(ConsolidatedPriorPeriodInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // Only request.Model is passed on, and a null Model is not checked here, so it goes to
            // Insert as is.
            _dataQueries.Insert(request.Model);

            return RequestResult.Completed;
        }

        private readonly IPriorPeriodDataQueries _dataQueries;
    }
}
