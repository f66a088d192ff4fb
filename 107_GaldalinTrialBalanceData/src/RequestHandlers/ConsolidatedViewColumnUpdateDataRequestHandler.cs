/*
 * Updates a consolidated view column by passing the request's ready-made Model to the view-column
 * queries' Update. The object overload casts with as, so a request of another type reaches the
 * typed overload as null and throws ArgumentOutOfRangeException.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedViewColumnUpdateDataRequestHandler : IRequestHandler
    {
        private readonly IViewColumnDataQueries _dataQueries;

        public ConsolidatedViewColumnUpdateDataRequestHandler(IViewColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedViewColumnUpdateDataRequest);
        }

        public RequestResult Handle(ConsolidatedViewColumnUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }

            // Model is passed on as received. Only the request is null-checked here, not Model.
            _dataQueries.Update(request.Model);
            return RequestResult.Completed;
        }
    }
}
