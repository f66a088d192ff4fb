/*
 * Passes a consolidation account-delta request, whole, to the injected queries'
 * DropAccountDeltaTempTables and returns Completed; the object overload only narrows the type for
 * the typed one.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedAccountDeltaDropTempTablesDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedAccountDeltaDropTempTablesDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // The as cast yields null for any other type, so both a wrong type and a null request
            // end in the ArgumentOutOfRangeException below.
            return Handle(request as ConsolidatedAccountDeltaDropTempTablesDataRequest);
        }

        public RequestResult Handle(ConsolidatedAccountDeltaDropTempTablesDataRequest request)
        {
            if (request == null)
                throw new ArgumentOutOfRangeException(nameof(request));

            _dataQueries.DropAccountDeltaTempTables(request);
            return RequestResult.Completed;
        }
    }
}
