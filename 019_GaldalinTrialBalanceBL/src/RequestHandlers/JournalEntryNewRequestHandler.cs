/*
 * Creates a journal entry header. The request's fields go into a data request with an empty
 * JournalEntryGuid. The data layer handles it and reports a GUID in its Results, and that GUID is
 * copied onto the caller's request. The trial balance entity, found by binder GUID and
 * TrialBalanceDocId, then handles the same request. The context time stamp is refreshed once after
 * the data write and again after the entity update.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class JournalEntryNewRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public JournalEntryNewRequestHandler(IContext context)
        {
            _context = context;
        }
        
        public RequestResult Handle(object request)
        {
            // as yields null for any other type, which becomes an ArgumentException below.
            return Handle(request as JournalEntryNewRequest);
        }

		public RequestResult Handle(JournalEntryNewRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("Request wasn't a NewJournalEntryHeader");
            }

            // The three roll-forward flags map onto the Flg-named fields of the data request, and
            // TrialBalanceIntId comes straight from the request.
            var addJournalEntryHeaderRequest = new JournalEntryHeaderNewDataRequest
                                                      {
                                                          Description = request.Description,
                                                          EmptyRecurringOnRollForwardFlg = request.EmptyRecurringOnRollForwardFlag,
                                                          JournalEntryGuid = Guid.Empty, //new ... will be assign new guid in DL
                                                          JournalEntryNo = request.JournalEntryNo,
                                                          JournalEntryTypeIntId = request.JournalEntryTypeIntId,
                                                          Note = request.Note,
                                                          PeriodIntNo = request.PeriodIntNo,
                                                          PeriodTypeIntId = request.PeriodTypeIntId,
                                                          RecurringOnRollforwardFlg = request.RecurringOnRollForwardFlag,
                                                          ReversingOnRollforwardFlg = request.ReversingOnRollForwardFlag,
                                                          TrialBalanceIntId = request.TrialBalanceIntId,
                                                          WorkpaperReference = request.WorkpaperReference
                                                      };
                                                    
           _context.TBDataContext.RequestSink.Handle(addJournalEntryHeaderRequest);
           
		   _context.UpdateTimeStamp();

           // Must follow the sink call, because the GUID is read from the data request's Results.
           // It must also come before the entity call, so that the entity and the caller see the
           // same GUID.
           request.Results.JournalEntryGuid = addJournalEntryHeaderRequest.Results.JournalEntryGuid;

           _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceDocId).Handle(request);

           // A second refresh after the entity update; the first came after the data write.
           _context.UpdateTimeStamp();
           
           return RequestResult.Succeeded;
        }
    }
}
