/*
 * Requires a subsidiary trial balance to be chosen before the overriding list is accepted. If none
 * is chosen, a fixed message is added under "OverridingList" to a new ValidationResult stored on
 * the request's Results.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryOverridingValidateRequestHandler : IRequestHandler
    {
        public RequestResult Handle(object request)
        {
            return Handle(request as SubsidiaryOverridingValidateRequest);
        }

        public RequestResult Handle(SubsidiaryOverridingValidateRequest request)
        {
            ValidationResult validationResult = new ValidationResult();
            request.Results.ValidationResult = validationResult;

            // This message text is written inline rather than fetched through an error handler.
            if (!request.Subsidiary.SubsidiaryDocId.HasValue)
            {
                validationResult.Add("OverridingList", "The subsidiary trial balance must be selected first");
                return RequestResult.OK;
            }            
            return RequestResult.OK;
        }
    }
}
