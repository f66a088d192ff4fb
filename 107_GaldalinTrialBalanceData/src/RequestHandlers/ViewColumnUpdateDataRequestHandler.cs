/*
 * Forwards a view column update request to the injected view column queries: Handle casts it,
 * UpdateDatabase passes its ViewColumn to Update, and Completed follows.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ViewColumnUpdateDataRequestHandler : IRequestHandler
    {
        private readonly IViewColumnDataQueries _dataQueries;

        public ViewColumnUpdateDataRequestHandler(IViewColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // This is a hard cast, so a mismatched type throws InvalidCastException, while null
            // gets through until ViewColumn is read.
            var updateRequest = (ViewColumnUpdateDataRequest) request;

            UpdateDatabase(updateRequest);

            return RequestResult.Completed;
        }

        private void UpdateDatabase(ViewColumnUpdateDataRequest request)
        {
            _dataQueries.Update(request.ViewColumn);
        }
    }
}
