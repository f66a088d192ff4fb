/*
 * Validates a request to add a journal entry together with its lines, collecting every problem
 * into one ValidationResult on the request. After confirming the trial balance exists, it checks
 * the number, the description and each line. The number and line checks are not repeated here: it
 * builds separate validate requests, sends them through the context's RequestSink, and copies
 * their messages back. Returning OK means only that the trial balance was found, so callers decide
 * success from Result.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    internal class JournalEntryWithLinesAddValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public JournalEntryWithLinesAddValidateRequestHandler(IContext entityContext)
        {
            this._entityContext = entityContext;
        }
        
        public RequestResult Handle(object request)
        {
            return Handle((JournalEntryWithLinesAddValidateRequest)request);
        }
        
        private RequestResult Handle(JournalEntryWithLinesAddValidateRequest request)
        {
            // Result is replaced before the lookup, so a NotFound return still leaves an empty
            // result rather than messages from an earlier run.
            request.Result = new ValidationResult();

            var trialBalance = this._entityContext.GetTrialBalance(request.AddRequest.BinderGuid, request.AddRequest.WorkpaperGuid);

            if (trialBalance == null)
            {
                return RequestResult.NotFound;
            }

            // All three checks run even after earlier failures, so the caller sees every problem
            // at once.
            this.Validate_Number(request);
            this.Validate_Description(request);
            this.Validate_Lines(request);

            return RequestResult.OK;
        }

        private void Validate_Number(JournalEntryWithLinesAddValidateRequest request)
        {
            // The new entry has no guid yet, so Guid.Empty is sent and the number handler flags
            // any existing entry with the same number as a duplicate.
            var validateNumberRequest =
                new JournalEntryNumberValidateRequest
                {
                    BinderGuid = request.AddRequest.BinderGuid,
                    WorkpaperGuid = request.AddRequest.WorkpaperGuid,
                    JournalEntryGuid = Guid.Empty,
                    JournalEntryNo = request.AddRequest.JournalEntryNo
                };

            this._entityContext.RequestSink.Handle(validateNumberRequest);

            // Messages keep their own field names, so a number error stays filed under
            // JournalEntryNo.
            foreach (var msg in validateNumberRequest.Result.Messages)
            {
                request.Result.Add(msg.Field, msg.Message);
            }

        }

        private void Validate_Description(JournalEntryWithLinesAddValidateRequest request)
        {
            // A null or empty description fails, but a whitespace-only description passes.
            if (String.IsNullOrEmpty(request.AddRequest.Description))
            {
                request.Result.Add("Description",
                    Localizer.GetMessage(MessageId.Msg400_BalSheetJEDescriptionCantBeEmpty));
            }
        }

        private void Validate_Lines(JournalEntryWithLinesAddValidateRequest request)
        {
            // Each line is validated separately, and an empty list adds no messages.
            foreach (var line in request.AddRequest.Lines)
            {
                var validateLineRequest =
                    new JournalEntryLineValidateRequest
                    {
                        BinderGuid = request.AddRequest.BinderGuid,
                        WorkpaperGuid = request.AddRequest.WorkpaperGuid,
                        AccountId = line.AccountId,
                        Debit = line.Debit,
                        Credit = line.Credit,
                        M3Type = line.M3Type
                    };

                this._entityContext.RequestSink.Handle(validateLineRequest);

                foreach (var msg in validateLineRequest.Result.Messages)
                {
                    // Every line message is filed under "Lines" with no line index, so two bad
                    // lines give two messages that don't say which line failed.
                    request.Result.Add("Lines", msg.Message);
                }
            }
        }
    }
}
