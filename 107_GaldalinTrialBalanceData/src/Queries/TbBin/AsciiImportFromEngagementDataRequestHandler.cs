/*
 * Forwards an engagement data import request to the query layer and reports it as completed. Any
 * exception thrown by the query propagates out, because nothing here catches it.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class AsciiImportFromEngagementDataRequestHandler : IRequestHandler<AsciiImportFromEngagementDataRequest>    
    {
        private readonly IImportEngagementTbQueries _queries;

        public AsciiImportFromEngagementDataRequestHandler(IImportEngagementTbQueries queries)
        {
            _queries = queries;
        }

        public RequestResult Handle(AsciiImportFromEngagementDataRequest request)
        {
            _queries.Handle(request);

            return RequestResult.Completed;
        }

        public RequestResult Handle(object request)
        {
            // The cast's static type selects the typed overload rather than recursing into this
            // one. A request of any other type becomes null and is passed on as null.
            return Handle(request as AsciiImportFromEngagementDataRequest);
        }
    }
}
