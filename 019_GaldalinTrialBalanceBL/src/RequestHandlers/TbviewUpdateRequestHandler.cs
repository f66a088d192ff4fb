/*
 * Renames an existing view of a trial balance. The new name goes through the same sink-dispatched
 * property validation as an add, with the view's own id passed so that its current name does not
 * count as a duplicate. A failed check throws an Exception carrying all the messages. Otherwise
 * the data row is updated through the data context's sink and the timestamp is refreshed, and then
 * the matching in-memory view handles the request.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class TbviewUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public TbviewUpdateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            // A request of any other type becomes null and is rejected with
            // ArgumentOutOfRangeException.
            return Handle(request as TbviewUpdateRequest);
        }

        private RequestResult Handle(TbviewUpdateRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
            {
                return RequestResult.Failure;
            }

            // Validation runs before any write, so an invalid name leaves both the store and the
            // entity untouched.
            ValidateRequest(request);

            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);

            return RequestResult.Success;
        }

        private void ValidateRequest(TbviewUpdateRequest request)
        {
            var validateRequest = new TbviewPropertiesValidateRequest
            {
                BinderGuid = request.BinderGuid,
                Name = request.Name,
                TbviewIntId = request.TbviewIntId,
                WorkpaperGuid = request.WorkpaperGuid
            };
            _entityContext.RequestSink.Handle(validateRequest);
            
            if (!validateRequest.Results.ValidationResult.IsValid)
            {
                throw new Exception(validateRequest.Results.ValidationResult.AccumulateMessages());
            }
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, TbviewUpdateRequest request)
        {
            var updateTbviewRequest = new TbviewUpdateDataRequest
            {
                TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId,
                TbviewIntId = request.TbviewIntId,
                Name = request.Name
            };
            _entityContext.TBDataContext.RequestSink.Handle(updateTbviewRequest);
            // The timestamp is refreshed after the data write, in the same order as the add and
            // delete handlers.
            _entityContext.UpdateTimeStamp();
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, TbviewUpdateRequest request)
        {
            // If no loaded view has this id, the stored row and the timestamp have already
            // changed, but no entity is updated.
            var tbview = trialBalance.Tbviews.FirstOrDefault(v => v.Id == request.TbviewIntId);

            if (tbview != null)
            {
                tbview.Handle(request);
            }
        }
    }
}
