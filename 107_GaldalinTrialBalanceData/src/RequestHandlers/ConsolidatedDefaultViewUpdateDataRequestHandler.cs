/*
 * Updates a consolidated default view by passing the request's Tbview to UpdateView on the view
 * queries. A null or mistyped request throws ArgumentOutOfRangeException after the cast. Completed
 * follows a normal return.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedDefaultViewUpdateDataRequestHandler : IRequestHandler
    {
        private readonly ITbviewDataQueries _dataQueries;

        public ConsolidatedDefaultViewUpdateDataRequestHandler(ITbviewDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedDefaultViewUpdateDataRequest);
        }

        public RequestResult Handle(ConsolidatedDefaultViewUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // Only the Tbview property reaches the queries, so any other data on the request is
            // ignored here.
            _dataQueries.UpdateView(request.Tbview);
            return RequestResult.Completed;
        }
    }
}
