/*
 * Passes a consolidated subsidiary-account balance request to CalculateSubsidiaryAccountBalance on
 * the consolidation queries. The untyped entry point casts first, so a null or foreign request
 * throws ArgumentOutOfRangeException in the typed overload. Completed follows a normal return.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedCalculateSubsidiaryAccountBalanceDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedCalculateSubsidiaryAccountBalanceDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest);
        }

        public RequestResult Handle(ConsolidatedCalculateSubsidiaryAccountBalanceDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // The full request object is forwarded unchanged, so its properties are the only
            // inputs the calculation gets.
            _dataQueries.CalculateSubsidiaryAccountBalance(request);
            return RequestResult.Completed;
        }
    }
}
