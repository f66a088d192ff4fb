/*
 * Forwards a column update request to the injected column queries: Handle casts the untyped
 * request, UpdateDatabase passes its Column to Update, and Completed is returned once that call
 * returns.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ColumnUpdateDataRequestHandler : IRequestHandler
    {
        private readonly IColumnDataQueries _dataQueries;

        public ColumnUpdateDataRequestHandler(IColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // This is a direct cast, so a request of another type throws InvalidCastException,
            // while null gets through and fails when Column is read.
            var updateRequest = (ColumnUpdateDataRequest) request;

            UpdateDatabase(updateRequest);

            return RequestResult.Completed;
        }

        private void UpdateDatabase(ColumnUpdateDataRequest request)
        {
            _dataQueries.Update(request.Column);
        }
    }
}
