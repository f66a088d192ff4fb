/*
 * Forwards a view column delete request to the injected view column queries: Handle casts it,
 * UpdateDatabase passes its ViewColumn to Delete, and Completed follows.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ViewColumnDeleteDataRequestHandler : IRequestHandler
    {
        private readonly IViewColumnDataQueries _dataQueries;

        public ViewColumnDeleteDataRequestHandler(IViewColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // This is a hard cast, so a mismatched type throws InvalidCastException, while null
            // gets through until ViewColumn is read.
            var deleteRequest = (ViewColumnDeleteDataRequest) request;

            UpdateDatabase(deleteRequest);

            return RequestResult.Completed;
        }

        private void UpdateDatabase(ViewColumnDeleteDataRequest request)
        {
            _dataQueries.Delete(request.ViewColumn);
        }
    }
}
