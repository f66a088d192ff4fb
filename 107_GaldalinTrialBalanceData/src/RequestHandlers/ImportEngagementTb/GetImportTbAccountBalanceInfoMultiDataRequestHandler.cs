using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using System;

namespace Galdalin.TrialBalance.Data.RequestHandlers.ImportEngagementTb
{
    /// <summary>GetImportTbAccountBalanceInfoMultiData request handler.</summary>
    public class GetImportTbAccountBalanceInfoMultiDataRequestHandler : IRequestHandler<GetImportTbAccountBalanceInfoMultiDataRequest>, IRequestHandler
    {
        private readonly IImportEngagementTbQueries _queries;

        public GetImportTbAccountBalanceInfoMultiDataRequestHandler(
            IImportEngagementTbQueries queries)
        {
            this._queries = queries;
        }
        /// <summary>Performs specified request processing logic.</summary>
        /// <param name="request">The request.</param>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));
            // A request of some other type becomes null through "as", so the typed overload throws
            // ArgumentNullException rather than InvalidCastException.
            return this.Handle(request as GetImportTbAccountBalanceInfoMultiDataRequest);
        }
        /// <summary>
        /// This typed overload serves the generic handler interface, and the object overload
        /// forwards to it.
        /// </summary>
        public RequestResult Handle(GetImportTbAccountBalanceInfoMultiDataRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof (request));

            // Nothing from the query call is kept here, and callers receive RequestResult.Completed
            // whenever the call returns without throwing.
            _queries.Handle(request);
            return RequestResult.Completed;
        }
    }
}
