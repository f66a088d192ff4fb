/*
 * Prepares the account delta temp tables for a consolidation request through the consolidation
 * queries. The object overload converts with as, so a null or wrong-type request reaches the typed
 * overload as null and raises ArgumentOutOfRangeException. Otherwise the request's flags decide
 * whether any work is done.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedAccountDeltaCreateTempTablesDataRequestHandler : IRequestHandler
    {
        public ConsolidatedAccountDeltaCreateTempTablesDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            var consolidatedAccountDeltaCreateTempTablesDataRequest = request as ConsolidatedAccountDeltaCreateTempTablesDataRequest;

            return Handle(consolidatedAccountDeltaCreateTempTablesDataRequest);
        }

        public RequestResult Handle(ConsolidatedAccountDeltaCreateTempTablesDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // Tables are only set up when the request is marked DynaLink and not Canada. Every
            // other case returns Completed without touching the database.
            if (!request.IsDynaLink || request.IsCanada)
            {
                return RequestResult.Completed;
            }

            // The whole request object is handed to the queries rather than a model built from its
            // fields.
            _dataQueries.SetupAccountDeltaTempTables(request);

            return RequestResult.Completed;
        }

        private readonly IConsolidationDataQueries _dataQueries;
    }
}
