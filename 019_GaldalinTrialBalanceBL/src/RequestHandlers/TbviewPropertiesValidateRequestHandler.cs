/*
 * Checks a proposed view name for a trial balance and records any problems instead of throwing, so
 * callers read Results.ValidationResult afterwards.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    internal class TbviewPropertiesValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        private readonly IErrorHandler _errorHandler;
        private readonly IInvalidCharacters _invalidCharacters;


        public TbviewPropertiesValidateRequestHandler(IContext entityContext, IErrorHandler errorHandler, IInvalidCharacters invalidCharacters)
        {
            _entityContext = entityContext;
            _errorHandler = errorHandler;
            _invalidCharacters = invalidCharacters;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as TbviewPropertiesValidateRequest);
        }

        private RequestResult Handle(TbviewPropertiesValidateRequest request)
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

            var validationResult = new ValidationResult();
            // The result is attached before any check runs, so a caller always finds one, and it
            // is empty when the name passes. When the trial balance is missing, Failure is
            // returned above and no result is attached.
            request.Results.ValidationResult = validationResult;

            if (string.IsNullOrEmpty(request.Name))
                validationResult.Add("Name", _errorHandler.GetMessage(MessageId.View_EnterName));

            // The limit is 49 characters, so a 50-character name fails. A null name skips this
            // rule, because the null-conditional length compares as false.
            if (request.Name?.Length > 49)
                validationResult.Add("Name", _errorHandler.GetMessage(MessageId.View_ExceedsMaximumLength));

            // This name is reserved and is matched ignoring case, so "<NEW>" is refused as well.
            if (string.Compare(request.Name, "<new>", StringComparison.InvariantCultureIgnoreCase) == 0)
                validationResult.Add("Name", string.Format("The view name cannot be {0}.", "<new>"));

            // Names are compared ignoring case. The view whose Id equals TbviewIntId is excluded,
            // so a view may keep its own name on update.
            if (trialBalance.Tbviews.Any(tbv => string.Compare(tbv.Name, request.Name, StringComparison.InvariantCultureIgnoreCase) == 0 && tbv.Id != request.TbviewIntId))
                validationResult.Add("Name", _errorHandler.GetMessage(MessageId.View_ExistsAccountTemplate));

            // Handled is returned whether or not the name is valid. Each broken rule adds its own
            // "Name" message, so one name can collect several.
            return RequestResult.Handled;
        }
    }
}
