/*
 * Returns the guid of the placeholder journal entry numbered 9876 in the consolidated trial
 * balance named by the request, creating the entry if it is absent. Looking it up by that number
 * makes repeated calls reuse one entry instead of adding duplicates. Creation goes through the
 * context's request sink, and the new guid is read from the request's Results afterward.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class M3JournalEntryHeader : IM3JournalEntryHeader
    {
        private readonly IContext _context;

        public M3JournalEntryHeader(IContext context)
        {
            _context = context;
        }

        public Guid InsertM3PlaceHolderJournalEntryHeader(ConsolidatedJournalEntryForM3ProcessRequest request)
        {
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            // If several entries carry number 9876, only the first is used.
            var existingM3PlaceHolder = consolidatedTrialBalance.JournalEntries.FirstOrDefault(h => h.JournalEntryNo == 9876);
            if (existingM3PlaceHolder != null)
            {
                return existingM3PlaceHolder.JournalEntryGuid;
            }
            var placeHolderRequest = new JournalEntryNewRequest
            {
                BinderGuid = request.BinderGuid,
                TrialBalanceDocId = request.ConsolidatedDocId,
                TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,

                PeriodTypeIntId = 0,
                JournalEntryTypeIntId = 8,
                PeriodIntNo = 0,
                JournalEntryNo = 9876,
                Description = "To Hold M3 Je Information",
                WorkpaperReference = string.Empty,
                RecurringOnRollForwardFlag = "F",
                ReversingOnRollForwardFlag = "F",
                EmptyRecurringOnRollForwardFlag = "F",
                Note = string.Empty,
            };

            _context.RequestSink.Handle(placeHolderRequest);

            // Results is read right after Handle returns, so the sink must fill it while handling
            // the request.
            return placeHolderRequest.Results.JournalEntryGuid;
        }
    }
}
