/*
 * Deletes a view from a trial balance. The row is removed through the data context's request sink,
 * using the trial balance's integer id and the view id. The context timestamp is then refreshed,
 * and finally the trial-balance entity handles the request to update its in-memory state.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class TbviewDeleteRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public TbviewDeleteRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle((TbviewDeleteRequest)request);
        }

        private RequestResult Handle(TbviewDeleteRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
            {
                return RequestResult.Failure;
            }

            var deleteTbviewRequest = new TbviewDeleteDataRequest { TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId, TbviewIntId = request.TbviewIntId };
            _entityContext.TBDataContext.RequestSink.Handle(deleteTbviewRequest);
            _entityContext.UpdateTimeStamp();
            trialBalance.Handle(request);
            // This handler reports Handled, not Success, once the deletion has been dispatched.
            return RequestResult.Handled;
        }
    }
}
