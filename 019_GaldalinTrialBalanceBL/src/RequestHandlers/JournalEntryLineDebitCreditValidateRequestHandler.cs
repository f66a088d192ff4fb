/*
 * Flags negative debit and credit amounts on a journal entry line request, each under its own
 * field name, in a ValidationResult created anew on every call; no lookup is made and the result
 * is always Success.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class JournalEntryLineDebitCreditValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public JournalEntryLineDebitCreditValidateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }


        public RequestResult Handle(Object request)
        {
            return Handle((JournalEntryLineDebitCreditValidateRequest)request);
        }


        private RequestResult Handle(JournalEntryLineDebitCreditValidateRequest request)
        {
            request.Result = new ValidationResult();

            Validate(request); 
            return RequestResult.Success;
        }

        private void Validate(JournalEntryLineDebitCreditValidateRequest request)
        {
            // Zero passes; a line with Debit -5 and Credit -1 gets two NegativeAmount messages,
            // one for each field.
            if (request.Debit < 0)
                request.Result.Add("Debit", Localizer.GetMessage(MessageId.NegativeAmount));

            if (request.Credit < 0)
                request.Result.Add("Credit", Localizer.GetMessage(MessageId.NegativeAmount));
        }
    }
}
