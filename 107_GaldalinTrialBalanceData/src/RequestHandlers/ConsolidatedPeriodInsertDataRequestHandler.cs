/*
 * Inserts a consolidated period by passing the request's Model to Insert on the period queries. A
 * null or mistyped input fails the cast and throws ArgumentOutOfRangeException. Completed is
 * returned once Insert returns.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedPeriodInsertDataRequestHandler : IRequestHandler
    {
        private readonly IPeriodDataQueries _dataQueries;

        public ConsolidatedPeriodInsertDataRequestHandler(IPeriodDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedPeriodInsertDataRequest);
        }

        public RequestResult Handle(ConsolidatedPeriodInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // The model is forwarded as is, with no zero-to-null adjustment like the other insert
            // handlers make.
            _dataQueries.Insert(request.Model);
            return RequestResult.Completed;
        }
    }
}
