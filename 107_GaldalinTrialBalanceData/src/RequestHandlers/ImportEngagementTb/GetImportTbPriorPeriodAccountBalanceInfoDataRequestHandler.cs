/*
 * Forwards a GetImportTbPriorPeriodAccountBalanceInfoDataRequest to
 * IImportEngagementTbQueries.Handle and returns Completed once that call returns. The return value
 * of the query call is ignored.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.ImportEngagementTb
{
    public class GetImportTbPriorPeriodAccountBalanceInfoDataRequestHandler : IRequestHandler<GetImportTbPriorPeriodAccountBalanceInfoDataRequest>
    {
        private readonly IImportEngagementTbQueries _queries;

        public GetImportTbPriorPeriodAccountBalanceInfoDataRequestHandler(IImportEngagementTbQueries queries)
        {
            _queries = queries;
        }

        public RequestResult Handle(object request)
        {
            if (request == null) throw new ArgumentNullException("request");
            // A non-null request of the wrong type becomes null through "as" and is rejected by
            // the typed overload with ArgumentNullException("dataRequest").
            return Handle(request as GetImportTbPriorPeriodAccountBalanceInfoDataRequest);
        }

        public RequestResult Handle(GetImportTbPriorPeriodAccountBalanceInfoDataRequest dataRequest)
        {
            if (dataRequest == null) throw new ArgumentNullException("dataRequest");
            _queries.Handle(dataRequest);
            return RequestResult.Completed;
        }
    }
}
