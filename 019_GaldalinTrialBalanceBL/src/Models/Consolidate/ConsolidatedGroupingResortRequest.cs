/*
 * Resorts the groupings of a binder's consolidated trial balance. The handler looks up the
 * consolidated trial balance by binder and document id. It sends a resort data request for that
 * balance's integer id through the data context's request sink. It then lets the entity handle the
 * original request and updates the context timestamp.
 */
#nullable enable
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingResortRequest
    {
        public BinderGuid BinderGuid { get; set; }
        public AlternateWorkpaperGuid? ConsolidatedDocId { get; set; }
    }

    public class ConsolidatedGroupingResortRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public ConsolidatedGroupingResortRequestHandler(IContext context)
        {
            _context = context;
        }

        public RequestResult Handle(object request)
        {
            // An object of any other type becomes null through the as cast, and the typed overload
            // then throws when it reads request.BinderGuid.
            return this.Handle(request as ConsolidatedGroupingResortRequest);
        }

        public RequestResult Handle(ConsolidatedGroupingResortRequest request)
        {
            var consolidatedEntity = this._context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

            // GroupingListId is fixed at 0, so only the trial balance id varies with the request.
            var query = new ConsolidatedGroupingResortDataRequest()
            {
                TrialBalanceId = consolidatedEntity.DataModel.TrialBalanceIntId,
                GroupingListId = 0,
            };

            _context.TBDataContext.RequestSink.Handle(query);
            _context.TBDataContext.RequestSink.Handle(query);

            // The entity is updated only after the data requests have run, and the timestamp is
            // updated last.
            consolidatedEntity.Handle(request);
            _context.UpdateTimeStamp();

            return RequestResult.Success;
        }
    }
}
