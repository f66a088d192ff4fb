/*
 * Validates a proposed grouping list for a subsidiary, storing a new ValidationResult on the
 * request's Results and reporting any problem under "GroupingList". The subsidiary document is
 * checked before the grouping list. Because each failing check returns at once, at most one error
 * is added. The result code is OK whether or not an error was recorded.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryGroupingListValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;

        public SubsidiaryGroupingListValidateRequestHandler(IContext context, IErrorHandler errorHandler)
        {
            this._context = context;
            this._errorHandler = errorHandler;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as SubsidiaryGroupingListValidateRequest);
        }

        public RequestResult Handle(SubsidiaryGroupingListValidateRequest request)
        {
            ValidationResult validationResult = new ValidationResult();
            request.Results.ValidationResult = validationResult;

            // Checked first: if no subsidiary document is set, only
            // SubsidiaryTrialBalanceNotSelected is reported, even when the grouping list is also
            // missing.
            if (!request.Subsidiary.SubsidiaryDocId.HasValue)
            {
                validationResult.Add("GroupingList", _errorHandler.GetMessage(MessageId.SubsidiaryTrialBalanceNotSelected, ""));
                return RequestResult.OK;
            }


            // Reached only when a subsidiary document is set; a missing grouping list id then adds
            // SelectionRequired.
            if (!request.ProposedGroupingListId.HasValue)
            {
                validationResult.Add("GroupingList", _errorHandler.GetMessage(MessageId.SelectionRequired, ""));
                return RequestResult.OK;
            }

            return RequestResult.OK;
        }
    }
}
