/*
 * Updates one journal entry line, first in the data layer and then in the trial balance entity.
 * The request is mapped field by field and sent to the data layer's sink, and the context time
 * stamp is refreshed. The same request is then passed to the entity found by binder GUID and
 * ConsolidatedDocId. The result is Succeeded whenever the request has the expected type.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class JournalEntryLineUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public JournalEntryLineUpdateRequestHandler(IContext context)
        {
            _context = context;
        }
        
        public RequestResult Handle(object request)
        {
			// as yields null for any other type, which becomes an ArgumentException below.
			return Handle(request as JournalEntryLineUpdateRequest);
        }

		public RequestResult Handle(JournalEntryLineUpdateRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // JournalEntryLineId is passed as JournalEntryDetailIntId next to the consolidated
            // trial balance id, with the account, the amounts, the entry GUID and M3Type.
            var updateJournalEntryLineRequest = new JournalEntryLineUpdateDataRequest
                                                   {
                                                       TrialBalanceIntId = request.ConsolidatedTrialBalanceId,
                                                       JournalEntryDetailIntId = request.JournalEntryLineId,
                                                       AccountIntId = request.AccountId,
                                                       Credit = request.Credit,
                                                       Debit = request.Debit,
                                                       JournalEntryGuid = request.JournalEntryGuid,
                                                       M3Type = request.M3Type
                                                   };
                                                    
           _context.TBDataContext.RequestSink.Handle(updateJournalEntryLineRequest);

           _context.UpdateTimeStamp();

		   // Runs after the data write and the time stamp refresh, so if the sink throws, the
		   // entity is left unchanged.
		   _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId).Handle(request);

			return RequestResult.Succeeded;
        }
    }
}
