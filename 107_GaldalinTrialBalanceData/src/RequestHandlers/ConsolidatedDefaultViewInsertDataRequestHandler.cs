/*
 * Passes the Tbview carried by a consolidated default-view insert request to the injected view
 * queries' InsertViewWithId and returns Completed.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedDefaultViewInsertDataRequestHandler : IRequestHandler
    {
        //Fields
        private readonly ITbviewDataQueries _dataQueries;

        public ConsolidatedDefaultViewInsertDataRequestHandler(ITbviewDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // A request of another type becomes null here and is rejected by the typed overload's
            // guard.
            return Handle(request as ConsolidatedDefaultViewInsertDataRequest);
        }

        public RequestResult Handle(ConsolidatedDefaultViewInsertDataRequest request)
        {
            // The string "request" becomes the exception message, not the parameter name.
            if (request == null) throw new ArgumentException("request");

            _dataQueries.InsertViewWithId(request.Tbview);
            
            return RequestResult.Completed;
        }
    }
}
