/*
 * Forwards a prior-period engagement data import request to the query layer and returns Completed
 * once that call returns. The untyped overload casts with as, so a request of another type reaches
 * the typed overload as null.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class AsciiImportPriorPeriodFromEngagementDataRequestHandler : IRequestHandler<AsciiImportPriorPeriodFromEngagementDataRequest>    
    {
        private readonly IImportEngagementTbQueries _queries;

        public AsciiImportPriorPeriodFromEngagementDataRequestHandler(IImportEngagementTbQueries queries)
        {
            _queries = queries;
        }

        public RequestResult Handle(AsciiImportPriorPeriodFromEngagementDataRequest request)
        {
            _queries.Handle(request);

            return RequestResult.Completed;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as AsciiImportPriorPeriodFromEngagementDataRequest);
        }
    }
}
