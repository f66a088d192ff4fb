/*
 * Adds a named view to a trial balance. The name is first checked by sending a
 * TbviewPropertiesValidateRequest through the context's request sink, and an invalid name throws.
 * The view row is then created through the data context's sink and the context timestamp is
 * refreshed. The id generated by the data layer is written back onto the request before the
 * trial-balance entity handles it.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class TbviewAddRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public TbviewAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            // The "as" cast turns a request of another type into null, which is then rejected
            // below with ArgumentOutOfRangeException.
            return Handle(request as TbviewAddRequest);
        }

        private RequestResult Handle(TbviewAddRequest request)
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

            ValidateRequest(request);

            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);

            return RequestResult.Success;
        }

        private void ValidateRequest(TbviewAddRequest request)
        {
            var validateRequest = new TbviewPropertiesValidateRequest
            {
                BinderGuid = request.BinderGuid,
                Name = request.Name,
                TbviewIntId = request.TbviewIntId,
                WorkpaperGuid = request.WorkpaperGuid
            };
            _entityContext.RequestSink.Handle(validateRequest);

            // The validation handler fills Results.ValidationResult, and all of its messages are
            // joined into one exception message.
            if (!validateRequest.Results.ValidationResult.IsValid)
            {
                throw new Exception(validateRequest.Results.ValidationResult.AccumulateMessages());
            }
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, TbviewAddRequest request)
        {
            var addTbviewRequest = new TbviewAddDataRequest { TrialBalanceId = trialBalance.DataModel.TrialBalanceIntId, Name = request.Name };
            _entityContext.TBDataContext.RequestSink.Handle(addTbviewRequest);
            _entityContext.UpdateTimeStamp();
            // This copy runs before UpdateEntity, so the entity's handling of the request sees the
            // id assigned by the data layer.
            request.TbviewIntId = addTbviewRequest.TbviewIntId;
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, TbviewAddRequest request)
        {
            trialBalance.Handle(request);
        }
    }
}
