/*
 * Checks a column edit before it is applied. It locates the trial balance and the column by Id,
 * then records field errors in a ValidationResult attached to the request, which the caller
 * inspects afterwards. The description and abbreviation are each checked only when they differ
 * from the column's current value, so an unchanged field is never flagged even if it would fail
 * the rules. Each failed rule adds its own message under the field's name, so one field can carry
 * several messages.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ColumnUpdateValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public ColumnUpdateValidateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle((ColumnUpdateValidateRequest)request);
        }

        private RequestResult Handle(ColumnUpdateValidateRequest request)
        {
            // Result is set before any early return, so a caller that ignores the returned
            // RequestResult still finds a non-null result; on a Failure it holds no messages.
            request.Result = new ValidationResult();

            var trialBalance = _entityContext.GetTrialBalance(request.UpdateRequest.BinderGuid,
                request.UpdateRequest.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.Failure;

            // This existence check means the First calls in ValidateRequest always find the
            // column.
            if (trialBalance.Columns.FirstOrDefault(c => c.Id == request.UpdateRequest.Id) == null)
                return RequestResult.Failure;

            ValidateRequest(trialBalance, request);
            return RequestResult.Success;
        }

        private void ValidateRequest(ITrialBalanceEntity trialBalance, ColumnUpdateValidateRequest request)
        {
            // Strings are compared with !=, so a change only in letter case counts as a change and
            // is validated.
            if (trialBalance.Columns.First(c => c.Id == request.UpdateRequest.Id).Description !=
                request.UpdateRequest.Description)
            {
                if (string.IsNullOrEmpty(request.UpdateRequest.Description))
                    request.Result.Add("Description", Localizer.GetMessage(MessageId.DescriptionCannotBeBlank));
                // Any nonzero return from IsInvalidColumn is treated as invalid.
                if (InvalidCharacters.IsInvalidColumn(request.UpdateRequest.Description) != 0)
                    request.Result.Add("Description", Localizer.GetMessage(MessageId.DescriptionHasInvalidCharacters));
                // Duplicates are found ignoring case and excluding the column being edited; for
                // example, renaming a column to "SALES" when another column is titled "Sales" adds
                // DuplicateColumnHeader.
                if (trialBalance.Columns.Any(c =>
                    string.Compare(c.Description, request.UpdateRequest.Description, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    !(c.Id == request.UpdateRequest.Id)))
                    request.Result.Add("Description", Localizer.GetMessage(MessageId.DuplicateColumnHeader));
            }

            // Abbreviation rules mirror the description rules with their own messages, and both
            // blocks always run, so errors in both fields are reported together.
            if (trialBalance.Columns.First(c => c.Id == request.UpdateRequest.Id).Abbreviation !=
                request.UpdateRequest.Abbreviation)
            {
                if (string.IsNullOrEmpty(request.UpdateRequest.Abbreviation))
                    request.Result.Add("Abbreviation", Localizer.GetMessage(MessageId.AbbreviationCannotBeBlank));
                if (InvalidCharacters.IsInvalidColumn(request.UpdateRequest.Abbreviation) != 0)
                    request.Result.Add("Abbreviation", Localizer.GetMessage(MessageId.AbbreviationHasInvalidCharacters));
                if (trialBalance.Columns.Any(c =>
                    string.Compare(c.Abbreviation, request.UpdateRequest.Abbreviation, StringComparison.InvariantCultureIgnoreCase) == 0 &&
                    !(c.Id == request.UpdateRequest.Id)))
                    request.Result.Add("Abbreviation", Localizer.GetMessage(MessageId.DuplicateColumnAbbreviation));
            }
        }
    }
}
