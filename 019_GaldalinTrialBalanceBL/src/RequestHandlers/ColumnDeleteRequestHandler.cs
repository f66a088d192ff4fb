/*
 * Deletes a column from a trial balance by the same path that column adds take. The handler looks
 * up the trial balance by binder and workpaper GUIDs and sends a delete request to the data layer.
 * It then refreshes the context time stamp and lets the trial balance entity remove the column
 * from its own state, in that order.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ColumnDeleteRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public ColumnDeleteRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Casts instead of using as, so a request of the wrong type throws InvalidCastException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((ColumnDeleteRequest)request);
        }

        private RequestResult Handle(ColumnDeleteRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            // A missing trial balance returns Failed before any delete is sent.
            if(trialBalance == null)
            {
                return RequestResult.Failed;
            }

            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);

            return RequestResult.Succeeded;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, ColumnDeleteRequest request)
        {
            // Only the parent's integer id and the column Id are filled in; every other column
            // field keeps its default.
            var dataRequest = new ColumnDeleteDataRequest()
            {
                Column = new ColumnDataModel()
                {
                    TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId,
                    Id = request.Id
                }
            };

            _entityContext.TBDataContext.RequestSink.Handle(dataRequest);

            _entityContext.UpdateTimeStamp();
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, ColumnDeleteRequest request)
        {
            trialBalance.Handle(request);
        }
    }
}
