/*
 * Forwards a subsidiary view-columns delete request straight to the view-column queries'
 * DeleteViewColumns, without mapping it to a data model. A null request, or one of another type
 * that the object overload casts to null, throws ArgumentOutOfRangeException before any query
 * runs.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedSubsidiaryViewColumnsDeleteDataRequestHandler : IRequestHandler
    {
        private readonly IViewColumnDataQueries _dataQueries;

        public ConsolidatedSubsidiaryViewColumnsDeleteDataRequestHandler(IViewColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedSubsidiaryViewColumnsDeleteDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiaryViewColumnsDeleteDataRequest dataRequest)
        {
            if (dataRequest == null)
            {
                throw new ArgumentOutOfRangeException("dataRequest");
            }

            // The request object itself is the query argument.
            _dataQueries.DeleteViewColumns(dataRequest);
            return RequestResult.Completed;
        }
    }
}
