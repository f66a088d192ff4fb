/*
 * Validates a proposed subsidiary abbreviation and records each problem as a message under the
 * "Abbreviation" key of a new ValidationResult attached to the request's results. A subsidiary
 * without a document id, or a blank abbreviation, adds one message and stops further checks.
 * Otherwise the character, length and duplicate checks all run, so several messages can build up.
 * Every path returns Success, so callers must read the validation result instead of the return
 * value.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using System.Linq;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Infrastructure;
    using PostSharp.Patterns.Diagnostics;

    /// <summary>
    /// Validate the proposed abbreviation of a subsidiary.
    /// </summary>
    public class SubsidiaryAbbreviationValidateRequestHandler : IRequestHandler
    {
        #region Constructors and Destructors

        [Log]
        public SubsidiaryAbbreviationValidateRequestHandler(IContext context, IErrorHandler errorHandler, IInvalidCharacters invalidCharacters)
        {
            _context = context;
            _errorHandler = errorHandler;
            _invalidCharacters = invalidCharacters;
        }

        #endregion

        #region Public Methods and Operators

        [Log]
        public RequestResult Handle(object request)
        {
            return Handle(request as SubsidiaryAbbreviationValidateRequest);
        }

        [Log]
        public RequestResult Handle(SubsidiaryAbbreviationValidateRequest request)
        {
            var vr = new ValidationResult();
            // Attached before any check, so early returns still leave a result on the request.
            request.Results.ValidationResult = vr;
            if (!request.Subsidiary.SubsidiaryDocId.HasValue)
            {
                var message = _errorHandler.GetMessage(MessageId.Message2803, "");
                vr.Add("Abbreviation", message);
                return RequestResult.Success;
            }

            // Blank

            if (string.IsNullOrWhiteSpace(request.ProposedAbbreviation))
            {
                var message = _errorHandler.GetMessage(MessageId.Message2805, "");
                vr.Add("Abbreviation", message);
                return RequestResult.Success;
            }

            // Disallowed characters
            if (_invalidCharacters.IsInvalidColumn(request.ProposedAbbreviation) > 0)
            {
                // IsInvalidColumn returns a count, and any count above zero adds this message.
                var message = _errorHandler.GetMessage(MessageId.Message1505, "");
                vr.Add("Abbreviation", message);
            }

            // Length
            if ((request.ProposedAbbreviation != null ? request.ProposedAbbreviation.Trim().Length : 0) > 32)
            {
                // Length is measured after trimming, so 32 characters with surrounding spaces
                // pass, while 33 non-space characters fail.
                var message = _errorHandler.GetMessage(MessageId.Message2880, "");
                vr.Add("Abbreviation", message);
            }

            // Subsidiary Column Heading Duplication
            var subsidiariesExcludingThis = request.Subsidiaries.Where(s => (object)s != request.Subsidiary);
            // The object cast makes the exclusion a reference comparison, so only this exact
            // subsidiary instance is skipped. The match is an exact, case-sensitive comparison on
            // the untrimmed proposed value.
            if (subsidiariesExcludingThis.Any(s => s.Abbreviation == request.ProposedAbbreviation))
                vr.Add("Abbreviation", _errorHandler.GetMessage(MessageId.Message2840, ""));
            return RequestResult.Success;
        }

        #endregion
        #region Fields

        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;
        private readonly IInvalidCharacters _invalidCharacters;

        #endregion
    }
}
