/*
 * Validates a whole journal entry line by building the account and debit/credit sub-requests from
 * the same identifying guids and line values. Each is sent through the context's request sink, and
 * its messages are copied into this request's own result. Messages keep their field names, with
 * account messages first, so callers see one combined list. The handler adds no rules of its own
 * and always returns Success, whether or not messages were collected.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class JournalEntryLineValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public JournalEntryLineValidateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }


        public RequestResult Handle(object request)
        {
            return Handle((JournalEntryLineValidateRequest)request);
        }


        private RequestResult Handle(JournalEntryLineValidateRequest request)
        {
            request.Result = new ValidationResult();

            ValidateAccount(request);
            ValidateDebitCredit(request);

            return RequestResult.Success;
        }

        private void ValidateAccount(JournalEntryLineValidateRequest request)
        {
            var validateRequest = new JournalEntryLineAccountValidateRequest()
            {
                BinderGuid = request.BinderGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                JournalEntryGuid = request.JournalEntryGuid,
                Id = request.Id,
                AccountId = request.AccountId
            };

            // The messages are read from the sub-request's Result only after the sink has handled
            // it, so this call must come before the loop.
            _entityContext.RequestSink.Handle(validateRequest);
            foreach (var message in validateRequest.Result.Messages)
            {
                request.Result.Add(message.Field, message.Message);
            }
        }

        private void ValidateDebitCredit(JournalEntryLineValidateRequest request)
        {
            var validateRequest = new JournalEntryLineDebitCreditValidateRequest()
            {
                BinderGuid = request.BinderGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                JournalEntryGuid = request.JournalEntryGuid,
                Id = request.Id,
                Debit = request.Debit,
                Credit = request.Credit
            };

            // Same pattern as the account check; Debit and Credit are passed unchanged, so
            // negative amounts are judged by the sub-request's handling.
            _entityContext.RequestSink.Handle(validateRequest);
            foreach (var message in validateRequest.Result.Messages)
            {
                request.Result.Add(message.Field, message.Message);
            }
        }
    }
}
