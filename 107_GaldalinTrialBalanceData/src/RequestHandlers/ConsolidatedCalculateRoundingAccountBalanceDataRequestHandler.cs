/*
 * Forwards a consolidated rounding-account balance request to CalculateRoundAccountBalance on the
 * consolidation queries. A null or mistyped input fails the cast and throws
 * ArgumentOutOfRangeException. A normal return yields Completed.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedCalculateRoundingAccountBalanceDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedCalculateRoundingAccountBalanceDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedCalculateRoundingAccountBalanceDataRequest);
        }

        public RequestResult Handle(ConsolidatedCalculateRoundingAccountBalanceDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // No model is built here: the queries receive the request as is and read their inputs
            // from it.
            _dataQueries.CalculateRoundAccountBalance(request);
            return RequestResult.Completed;
        }
    }
}
