/*
 * Checks that the account named by a journal entry line request exists in the trial balance found
 * by its binder and workpaper guids. When it does not, a field message is recorded on a
 * ValidationResult that is freshly created for each call. A missing trial balance yields
 * RequestResult.OK with an empty result, so no account error is reported in that case.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class JournalEntryLineAccountValidateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public JournalEntryLineAccountValidateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }


        public RequestResult Handle(Object request)
        {
            return Handle((JournalEntryLineAccountValidateRequest)request);
        }


        private RequestResult Handle(JournalEntryLineAccountValidateRequest request)
        {
            request.Result = new ValidationResult();

            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.OK;

            Validate(trialBalance, request);
            return RequestResult.Success;
        }

        private void Validate(ITrialBalanceEntity trialBalance, JournalEntryLineAccountValidateRequest request)
        {
            // All returns true for an empty account list, so a trial balance with no accounts
            // flags every AccountId.
            if (trialBalance.Accounts.All(a => a.AccountIntId != request.AccountId))
                request.Result.Add("AccountId", Localizer.GetMessage(MessageId.AccountNotFound));
        }
    }
}
