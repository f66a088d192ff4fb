/*
 * Checks a journal entry number against one trial balance and writes any problems as messages into
 * a new ValidationResult on the request instead of throwing. The untyped Handle casts the request
 * and hands it to the typed overload. That overload finds the trial balance by binder and
 * workpaper guid and returns NotFound if there is none. Otherwise it runs the checks and returns
 * OK even when messages were added, so callers must inspect Result.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class JournalEntryNumberValidateRequestHandler : IRequestHandler
    {
        #region Fields

        private readonly IContext _entityContext;

        #endregion

        #region Constructor

        public JournalEntryNumberValidateRequestHandler(IContext entityContext)
        {
            this._entityContext = entityContext;
        }

        #endregion

        #region Public Methods

        public RequestResult Handle(object request)
        {
            return this.Handle((JournalEntryNumberValidateRequest)request);
        }

        #endregion

        #region Private RequestHandler methods

        private RequestResult Handle(JournalEntryNumberValidateRequest request)
        {
            request.Result = new ValidationResult();

            var trialBalance = this._entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);

            if (trialBalance == null)
            {
                return RequestResult.NotFound;
            }

            this.Validate(trialBalance, request);

            return RequestResult.OK;
        }

        private void Validate(ITrialBalanceEntity trialBalance, JournalEntryNumberValidateRequest request)
        {
            // The valid range is 1 to 32767 inclusive, whose upper bound equals short.MaxValue, so
            // 0 or 40000 get the invalid-number message; both checks run independently, so one
            // number can collect two messages under the same field.
            if (request.JournalEntryNo < 1 || request.JournalEntryNo > 32767)
            {
                request.Result.Add("JournalEntryNo",
                    Localizer.GetMessage(MessageId.Msg411_BalSheetJEInvalidJNumber));
            }

            // A matching number is a conflict only when it belongs to a different entry, so an
            // existing entry revalidating its own number passes, while a request carrying
            // Guid.Empty treats every existing match as a duplicate.
            if (trialBalance.JournalEntries.Any(je => je.JournalEntryNo == request.JournalEntryNo && je.JournalEntryGuid != request.JournalEntryGuid))
            {
                request.Result.Add("JournalEntryNo",
                    Localizer.GetMessage(MessageId.Msg480_JEAlreadyExists));
            }
        }

        #endregion
    }
}
