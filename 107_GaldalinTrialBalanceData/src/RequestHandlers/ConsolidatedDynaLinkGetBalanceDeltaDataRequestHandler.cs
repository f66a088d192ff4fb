/*
 * Hands a consolidated DynaLink balance-delta request, whole, to the injected consolidation
 * queries' GetDynaLinkTempBalanceDeltas and returns Completed; nothing from that call is returned
 * here.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedDynaLinkGetBalanceDeltaDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedDynaLinkGetBalanceDeltaDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // Using as rather than a cast means a mismatched request arrives as null and fails the
            // guard in the typed overload.
            return Handle(request as ConsolidatedDynaLinkGetBalanceDeltaDataRequest);
        }

        public RequestResult Handle(ConsolidatedDynaLinkGetBalanceDeltaDataRequest request)
        {
            if (request == null)
                throw new ArgumentOutOfRangeException(nameof(request));

            _dataQueries.GetDynaLinkTempBalanceDeltas(request);
            return RequestResult.Completed;
        }
    }
}
