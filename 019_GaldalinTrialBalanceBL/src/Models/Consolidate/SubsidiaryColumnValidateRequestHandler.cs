/*
 * Checks a proposed subsidiary column and records errors under "SubsidiaryColumn" in a new
 * ValidationResult stored on the request's Results. A missing column id or subsidiary document
 * ends the check early. Otherwise the subsidiary trial balance is fetched through the context and
 * the column is found by id. A missing trial balance or column throws rather than adding an error.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class SubsidiaryColumnValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;

        public SubsidiaryColumnValidateRequestHandler(IContext context, IErrorHandler errorHandler)
        {
            this._context = context;
            this._errorHandler = errorHandler;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as SubsidiaryColumnValidateRequest);
        }

        public RequestResult Handle(SubsidiaryColumnValidateRequest request)
        {
            ValidationResult validationResult = new ValidationResult();
            // The result is attached before any check, so callers find it on Results even after an
            // early return.
            request.Results.ValidationResult = validationResult;

            if (!request.ProposedSubsidiaryColumnId.HasValue)
            {
                validationResult.Add("SubsidiaryColumn", _errorHandler.GetMessage(MessageId.SelectionRequired, ""));
                return RequestResult.OK;
            }

            if (!request.Subsidiary.SubsidiaryDocId.HasValue)
            {
                validationResult.Add("SubsidiaryColumn", _errorHandler.GetMessage(MessageId.SubsidiaryTrialBalanceNotSelected, ""));
                return RequestResult.OK;
            }

            // The subsidiary's document id is cast to AlternateWorkpaperGuid and looked up within
            // the request's binder.
            var sourceTrialBalance = _context.GetTrialBalance(request.BinderGuid, (AlternateWorkpaperGuid)request.Subsidiary.SubsidiaryDocId.Value);
            if (sourceTrialBalance == null)
            {
                throw new Exception("could not find the subsidiary trial balance");
            }

            var selectedColumn = sourceTrialBalance.Columns.FirstOrDefault(c => c.Id == request.ProposedSubsidiaryColumnId.Value);
            if (selectedColumn == null)
            {
                throw new Exception("could not find the column on the subsidiary trial balance");
            }
            
            // Only Balance or Consolidated columns pass; a column of any other category adds
            // SubsidiaryColumnNotBalance.
            if (selectedColumn.BalanceType.Category != Enums.BalanceTypeCategory.Balance && selectedColumn.BalanceType.Category != Enums.BalanceTypeCategory.Consolidated)
            {
                validationResult.Add("SubsidiaryColumn", _errorHandler.GetMessage(MessageId.SubsidiaryColumnNotBalance, ""));
            }

            // Only prior period numbers 0 and 103 pass. This check and the category check both
            // run, so one column can add two entries under the same key.
            if (selectedColumn.PriorPeriod.PriorPeriodNo != 0 && selectedColumn.PriorPeriod.PriorPeriodNo != 103)
            {
                validationResult.Add("SubsidiaryColumn", _errorHandler.GetMessage(MessageId.SubsidiaryColumnNotBalance, ""));
            }

            return RequestResult.OK;
        }
    }
}
