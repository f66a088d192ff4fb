/*
 * Adds a journal entry line. The request is mapped to a data request keyed by the consolidated
 * trial balance id and the entry's GUID, then written through the data layer's sink. Next it is
 * applied to the trial balance entity looked up by binder GUID and ConsolidatedDocId. Only after
 * that is the context time stamp refreshed.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class JournalEntryLineAddRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public JournalEntryLineAddRequestHandler(IContext context)
        {
            _context = context;
        }
        
        public RequestResult Handle(object request)
        {
			// as yields null for any other type, which becomes an ArgumentException below.
			return Handle(request as JournalEntryLineAddRequest);
        }

		public RequestResult Handle(JournalEntryLineAddRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // ConsolidatedTrialBalanceId and AccountId go into the data layer's integer-id fields,
            // and no line id is set.
            var addCodingRequest = new JournalEntryLineAddDataRequest
                                      {
                                          TrialBalanceIntId = request.ConsolidatedTrialBalanceId,
                                          AccountIntId = request.AccountId,
                                          Credit = request.Credit,
                                          Debit = request.Debit,
                                          JournalEntryGuid = request.JournalEntryGuid,
                                          M3Type = request.M3Type
                                      };
                                                    
           _context.TBDataContext.RequestSink.Handle(addCodingRequest);

		   _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId).Handle(request);
           _context.UpdateTimeStamp();

					return RequestResult.Succeeded;
        }
    }
}
