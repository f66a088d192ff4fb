/*
 * Adds a column to a trial-balance view. It finds the trial balance by binder and workpaper GUIDs,
 * then checks the request by sending a ViewColumnAddValidateRequest through the context's request
 * sink. Next it writes a ViewColumnDataModel through the data context's sink, and finally passes
 * the request to the matching view entity. Validation runs before the write, and the stored record
 * is written before the in-memory view changes, so a failed check leaves both untouched.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;
using System.Linq;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ViewColumnAddRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        public ViewColumnAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// The cast throws InvalidCastException if a request of any other type is passed in.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((ViewColumnAddRequest)request);
        }

        private RequestResult Handle(ViewColumnAddRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.NotFound;

            // Throws ErrorMessageException when validation fails, so neither the data write nor
            // the entity update runs.
            ValidateRequest(request);
            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);
            return RequestResult.Success;
        }

        private void ValidateRequest(ViewColumnAddRequest request)
        {
            var validateRequest = new ViewColumnAddValidateRequest
            {
                AddRequest = request
            };
            _entityContext.RequestSink.Handle(validateRequest);

            if (!validateRequest.Result.IsValid)
            {
                throw new ErrorMessageException(validateRequest.Result.AccumulateMessages());
            }
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, ViewColumnAddRequest request)
        {
            var dbRequest = new ViewColumnAddDataRequest
            {
                ViewColumn = new ViewColumnDataModel()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    TbviewIntId = request.TbviewIntId,
                    ColumnId = request.Id,
                    Sequence = request.Sequence
                }
            };
            _entityContext.TBDataContext.RequestSink.Handle(dbRequest);
            _entityContext.UpdateTimeStamp();
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, ViewColumnAddRequest request)
        {
            // First throws InvalidOperationException if no view has an Id equal to TbviewIntId,
            // and by then the data write and timestamp update have already happened.
            trialBalance.Tbviews.First(v => v.Id == request.TbviewIntId).Handle(request);
        }
    }
}
