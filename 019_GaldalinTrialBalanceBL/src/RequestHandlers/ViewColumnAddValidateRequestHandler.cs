/*
 * Decides whether a column may be added to a view. It looks up the trial balance named in the
 * wrapped add request and records a message in the request's ValidationResult when the target view
 * is already full.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Infrastructure;
using System.Linq;


namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ViewColumnAddValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        public ViewColumnAddValidateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle((ViewColumnAddValidateRequest)request);
        }

        private RequestResult Handle(ViewColumnAddValidateRequest request)
        {
            // Result is assigned before the lookup, so it is never left null, even when NotFound
            // is returned.
            request.Result = new ValidationResult();
            var trialBalance = _entityContext.GetTrialBalance(request.AddRequest.BinderGuid, request.AddRequest.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.NotFound;

            ValidateRequest(trialBalance, request);
            return RequestResult.Success;
        }

        private void ValidateRequest(ITrialBalanceEntity trialBalance, ViewColumnAddValidateRequest request)
        {
            // The count is of the columns already in the view. With 224 it passes and the add
            // makes 225, while 225 or more adds the max-columns message. First throws if no view
            // matches TbviewIntId.
            if (trialBalance.Tbviews.First(v => v.Id == request.AddRequest.TbviewIntId)
                .ViewColumns.Count() > 224)
            {
                request.Result.Add("ViewColumns", Localizer.GetMessage(MessageId.TbviewViewColumns_Max));
            }
        }
    }
}
