/*
 * Validates the choice of a subsidiary trial balance document: a selection must be made, and it
 * must not already be among the subsidiaries in use. Errors go under "SubsidiaryDocId" in a new
 * ValidationResult placed on the request's Results. The result code is OK either way.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;
using System;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryTrialBalanceValidateRequestHandler : IRequestHandler
    {
        private readonly IErrorHandler _errorHandler;

        public SubsidiaryTrialBalanceValidateRequestHandler(IErrorHandler errorHandler)
        {
            this._errorHandler = errorHandler;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as SubsidiaryTrialBalanceValidateRequest);
        }

        public RequestResult Handle(SubsidiaryTrialBalanceValidateRequest request)
        {
            ValidationResult validationResult = new ValidationResult();
            request.Results.ValidationResult = validationResult;

            if (!request.ProposedSubsidiaryDocId.HasValue)
            {
                validationResult.Add("SubsidiaryDocId", _errorHandler.GetMessage(MessageId.SelectionRequired, ""));
                return RequestResult.OK;
            }

            // The duplicate check compares the chosen id with UsedSubsidiaries and runs only once
            // a selection exists.
            if (request.UsedSubsidiaries.Contains(request.ProposedSubsidiaryDocId.Value))
            {
                validationResult.Add("SubsidiaryDocId", _errorHandler.GetMessage(MessageId.SubsidiaryAlreadyUsed, ""));
            }

            return RequestResult.OK;
        }
    }
}
