/*
 * Forwards a GetImportTbAccountBalanceInfoDataRequest to IImportEngagementTbQueries.Handle and
 * reports Completed. The return value of the query call is ignored.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.ImportEngagementTb
{
    public class GetImportTbAccountBalanceInfoDataRequestHandler : IRequestHandler<GetImportTbAccountBalanceInfoDataRequest>
    {
        private readonly IImportEngagementTbQueries _queries;

        public GetImportTbAccountBalanceInfoDataRequestHandler(IImportEngagementTbQueries queries)
        {
            _queries = queries;
        }

        public RequestResult Handle(object request)
        {
            if (request == null) throw new ArgumentNullException("request");
            // The "as" cast turns a request of the wrong type into null, so it surfaces as
            // ArgumentNullException("dataRequest") from the typed overload, not as a cast error.
            return Handle(request as GetImportTbAccountBalanceInfoDataRequest);
        }

        public RequestResult Handle(GetImportTbAccountBalanceInfoDataRequest dataRequest)
        {
            if (dataRequest == null) throw new ArgumentNullException("dataRequest");
            _queries.Handle(dataRequest);
            return RequestResult.Completed;
        }
    }
}
