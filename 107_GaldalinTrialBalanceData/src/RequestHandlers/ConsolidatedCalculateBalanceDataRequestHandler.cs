/*
 * Sends a consolidated balance-calculation request to the consolidation queries. An input that is
 * null or of another type becomes null through the cast and throws ArgumentOutOfRangeException.
 * Completed is returned once ConsolidateCalculateBalance returns.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedCalculateBalanceDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedCalculateBalanceDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedCalculateBalanceDataRequest);
        }

        public RequestResult Handle(ConsolidatedCalculateBalanceDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // The request object itself is handed over, so every parameter the calculation uses
            // comes from its properties.
            _dataQueries.ConsolidateCalculateBalance(request);
            return RequestResult.Completed;
        }
    }
}
