/*
 * Adds a write-up journal entry to a trial balance. The request is validated, stored through the
 * data context's request sink, and applied to the in-memory trial balance. A balance recalculation
 * request and a tax quick-link update then follow for the entry's account. All steps share the
 * request object, whose Results receive the new entry's guid and id in the database step. The
 * later steps look the entry up by that guid, so the order in Handle must be kept.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using System;
using System.Collections.Generic;
using System.Linq;
using IRequestHandler = Galdalin.CommonLibrary.Infrastructure.Requests.IRequestHandler;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    public class WriteupJournalEntryAddRequestHandler : IRequestHandler
    {
        /// <summary>
        /// Supplies the trial balance lookup, the timestamp update and both request sinks used by
        /// the steps below.
        /// </summary>
        private readonly IContext _context;
        private readonly IValidateWriteupJournalEntries _validator;
        private readonly BL.TBTaxLink.ITBQuickLinkUpdate _quickLinkUpdate;

        public WriteupJournalEntryAddRequestHandler(
            IContext context,
            IValidateWriteupJournalEntries validator,
            BL.TBTaxLink.ITBQuickLinkUpdate quickLinkUpdate)
        {
            _context = context;
            _validator = validator;
            _quickLinkUpdate = quickLinkUpdate;
        }

        /// <summary>
        /// Untyped entry point: an object of any other type becomes null through the as cast and is
        /// then rejected by the typed overload with ArgumentNullException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            return Handle(request as WriteupJournalEntryAddRequest);
        }

        public RequestResult Handle(WriteupJournalEntryAddRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // A validation failure returns before anything is written, so no partial entry is
            // stored.
            if(!ValidateRequest(request).IsValid)
            {
                return RequestResult.Cancel;
            }

            // UpdateDatabase must run first because it fills request.Results.EntryGuid;
            // UpdateBalances and UpdateTax call First on the trial balance's entries with that
            // guid and throw if none matches.
            UpdateDatabase(request);
            UpdateEntity(request);
            UpdateBalances(request);
            UpdateTax(request);

            return RequestResult.Cancel;
        }

        private ValidationResult ValidateRequest(WriteupJournalEntryAddRequest request)
        {
            // Splits the signed amount into the credit/debit pair the validator expects: -250
            // gives Credit 250 and Debit 0, 250 gives Debit 250 and Credit 0, and 0 gives both
            // zero.
            decimal credit = request.Amount < decimal.Zero ? Math.Abs(request.Amount) : decimal.Zero;
            decimal debit = request.Amount > decimal.Zero ? request.Amount : decimal.Zero;

            var validateRequest = new WriteupJournalEntryRequestModel()
            {
                BinderGuid = request.BinderGuid,
                TrialBalanceGuid = request.TrialBalanceGuid,
                WriteupJournalTypeId = request.WriteupJournalTypeId,
                AccountId = request.AccountId,
                Credit = credit,
                Debit = debit,
                ReferenceNumber = request.ReferenceNumber,
                TransactionDate = request.TransactionDate,
                TransactionDescription = request.TransactionDescription,
            };

            var result = _validator.Validate(validateRequest);

            return result;
        }


        private void UpdateDatabase(WriteupJournalEntryAddRequest request)
        {
            // The loaded trial balance is needed for its integer id, since the data request
            // identifies it by TrialBalanceIntId rather than by guid.
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            // Unlike validation, the signed Amount is passed on unchanged; note and workpaper
            // reference are sent empty and the period fields as zero.
            var dataRequest = new WriteupJournalEntryAddDataRequest()
            {
                AccountIntId = request.AccountId,
                Amount = request.Amount,
                Description = request.TransactionDescription,
                JournalEntryCharNo = request.ReferenceNumber,
                Note = string.Empty,
                PeriodIntNo = 0,
                PeriodTypeIntId = 0,
                TransactionDate = request.TransactionDate,
                TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                WorkpaperReference = string.Empty,
                WriteUpJournalTypeIntId = request.WriteupJournalTypeId
            };

            _context.TBDataContext.RequestSink.Handle(dataRequest);

            // Copies the ids produced by the data layer back onto the caller's request so later
            // steps and the caller can identify the new entry.
            request.Results.EntryGuid = dataRequest.Results.NewEntryGuid;
            request.Results.EntryId = dataRequest.Results.NewEntryId;
        }

        private void UpdateBalances(WriteupJournalEntryAddRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            //Get account ID
            var entry = trialBalance.WriteUpJournalEntries
                .First(wuje => wuje.JournalEntryGuid ==
                               request.Results.EntryGuid);

            // Recalculation is limited to the single account of the new entry, read from the entry
            // found by guid.
            var balancesRequest = new WriteupJournalUpdateBalancesRequest()
            {
                BinderGuid = request.BinderGuid,
                TrialBalanceGuid = request.TrialBalanceGuid,
                AccountIds = new List<int>()
                {
                    entry.Account.AccountIntId
                }
            };

            // Goes to the context's own request sink, not the TBDataContext sink used for storage.
            _context.RequestSink.Handle(balancesRequest);

        }

        private void UpdateEntity(WriteupJournalEntryAddRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            // The context timestamp is updated before the trial balance handles the same add
            // request.
            _context.UpdateTimeStamp();
            trialBalance.Handle(request);
        }

        private void UpdateTax(WriteupJournalEntryAddRequest request)
        {
            var trialBalance = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);

            var entry = trialBalance.WriteUpJournalEntries
                .First(wuje => wuje.JournalEntryGuid ==
                               request.Results.EntryGuid);

            // Quick-link info is loaded for the binder and the trial balance's workpaper before
            // the entry's account is updated.
            _quickLinkUpdate.LoadQuickUpdateInfo(request.BinderGuid, trialBalance.WorkpaperGuid);

            _quickLinkUpdate.UpdateAccount(entry.Account);
        }
    }
}
