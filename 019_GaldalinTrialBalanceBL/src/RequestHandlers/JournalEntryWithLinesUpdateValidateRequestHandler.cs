/*
 * Validates an update to a journal entry and its lines without changing either. It first confirms
 * that the trial balance exists, then collects messages into a fresh ValidationResult on the
 * request. The entry number and each line are checked by nested validate requests sent through the
 * business-layer request sink, and their messages are copied over. The description is checked
 * inline. All three checks run whatever earlier checks reported, so the caller gets every message
 * in one pass.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class JournalEntryWithLinesUpdateValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public JournalEntryWithLinesUpdateValidateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// Casts instead of using as, so a request of the wrong type throws InvalidCastException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((JournalEntryWithLinesUpdateValidateRequest)request);
        }

        private RequestResult Handle(JournalEntryWithLinesUpdateValidateRequest request)
        {
            // Set before the lookup, so even a Failed outcome leaves an empty ValidationResult
            // rather than null or an older result.
            request.Result = new ValidationResult();

            var trialBalance = _entityContext.GetTrialBalance(request.UpdateRequest.BinderGuid, request.UpdateRequest.WorkpaperGuid);

            // Failed here only means that the trial balance was not found. Validation problems
            // still return Succeeded, with their messages in Result.
            if (trialBalance == null)
            {
                return RequestResult.Failed;
            }

            Validate_Number(request);
            Validate_Description(request);
            Validate_Lines(request);

            return RequestResult.Succeeded;
        }

        private void Validate_Number(JournalEntryWithLinesUpdateValidateRequest request)
        {
            var validateRequest = new JournalEntryNumberValidateRequest
            {
                BinderGuid = request.UpdateRequest.BinderGuid,
                WorkpaperGuid = request.UpdateRequest.WorkpaperGuid,
                JournalEntryGuid = request.UpdateRequest.JournalEntryGuid,
                JournalEntryNo = request.UpdateRequest.JournalEntryNo
            };

            // Goes through _entityContext.RequestSink, not TBDataContext's sink, so whatever
            // handler that sink has for JournalEntryNumberValidateRequest performs the check. Its
            // messages keep their own Field names.
            _entityContext.RequestSink.Handle(validateRequest);
            foreach (var message in validateRequest.Result.Messages)
            {
                request.Result.Add(message.Field, message.Message);
            }

        }

        private void Validate_Description(JournalEntryWithLinesUpdateValidateRequest request)
        {
            // Null and empty both fail. A description made only of spaces passes, because
            // IsNullOrEmpty does not trim.
            if (string.IsNullOrEmpty(request.UpdateRequest.Description))
            {
                request.Result.Add("Description", Localizer.GetMessage(MessageId.EntryDescriptionShouldNotBeEmpty));
            }
        }

        private void Validate_Lines(JournalEntryWithLinesUpdateValidateRequest request)
        {
            // Each line is validated on its own, and an empty Lines collection adds no messages.
            foreach (var line  in request.UpdateRequest.Lines)
            {
                var validateRequest = new JournalEntryLineValidateRequest
                {
                    BinderGuid = request.UpdateRequest.BinderGuid,
                    WorkpaperGuid = request.UpdateRequest.WorkpaperGuid,
                    JournalEntryGuid = request.UpdateRequest.JournalEntryGuid,
                    Id = line.Id,
                    AccountId = line.AccountId,
                    Debit = line.Debit,
                    Credit = line.Credit,
                    M3Type = line.M3Type
                };

                _entityContext.RequestSink.Handle(validateRequest);
                foreach (var message in validateRequest.Result.Messages)
                {
                    // Every line message is filed under the single field "Lines", and the
                    // message's own Field is not kept.
                    request.Result.Add("Lines", message.Message);
                }
            }
        }
    }
}
