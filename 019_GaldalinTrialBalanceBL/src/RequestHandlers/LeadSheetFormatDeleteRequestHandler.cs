/*
 * Deletes the lead sheet format of a consolidated trial balance. The data layer gets a delete
 * request carrying only the consolidated trial balance id, and the context time stamp is
 * refreshed. The trial balance entity found by binder GUID and ConsolidatedDocId then handles the
 * same request.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class LeadSheetFormatDeleteRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public LeadSheetFormatDeleteRequestHandler(IContext context)
        {
            _context = context;
        }
        
        public RequestResult Handle(object request)
        {
			// as yields null for any other type, which becomes an ArgumentException below.
			return Handle(request as LeadSheetFormatDeleteRequest);
        }

		public RequestResult Handle(LeadSheetFormatDeleteRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // Only the trial balance id is given; no format id is set.
            var deleteDataRequest = new LeadSheetFormatDeleteDataRequest
            {
                TrialBalanceId = request.ConsolidatedTrialBalanceId
            };
            _context.TBDataContext.RequestSink.Handle(deleteDataRequest);
            
             _context.UpdateTimeStamp();

            _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId).Handle(request);

            return RequestResult.Succeeded;
        }
    }

}
