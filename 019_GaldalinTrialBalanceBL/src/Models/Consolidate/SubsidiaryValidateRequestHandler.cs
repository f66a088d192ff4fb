/*
 * Validates a whole subsidiary entry by checking its document, abbreviation, grouping list and
 * column. Every check runs with no early return, so one call can add up to four errors. Each one
 * carries the same SelectionRequired message under its own field key in the ValidationResult
 * stored on the request's Results.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryValidateRequestHandler : IRequestHandler
    {
        private readonly IErrorHandler _errorHandler;

        public SubsidiaryValidateRequestHandler(IErrorHandler errorHandler)
        {
            this._errorHandler = errorHandler;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as SubsidiaryValidateRequest);
        }

        public RequestResult Handle(SubsidiaryValidateRequest request)
        {
            ValidationResult validationResult = new ValidationResult();
            request.Results.ValidationResult = validationResult;

            // The message is fetched once and shared, since every check below reports the same
            // text.
            string reHyphenatedMessage = _errorHandler.GetMessage(MessageId.SelectionRequired, "");

            if (!request.Subsidiary.SubsidiaryDocId.HasValue)
            {
                validationResult.Add("SubsidiaryDocId", reHyphenatedMessage);
            }

            // IsNullOrEmpty treats both null and an empty abbreviation as missing; a
            // whitespace-only value passes.
            if (string.IsNullOrEmpty(request.Subsidiary.Abbreviation))
            {
                validationResult.Add("Abbreviation", reHyphenatedMessage);
            }

            if (!request.Subsidiary.GroupingListId.HasValue)
            {
                validationResult.Add("GroupingList", reHyphenatedMessage);
            }

            if (!request.Subsidiary.SubsidiaryColumnId.HasValue)
            {
                validationResult.Add("SubsidiaryColumn", reHyphenatedMessage);
            }

            return RequestResult.OK;
        }
    }
}
