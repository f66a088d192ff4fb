/*
 * Adds a grouping list to a consolidated trial balance in three steps. First, a data request built
 * from the incoming values goes to the data context's request sink. Then the context timestamp is
 * updated. Last, the same incoming request goes to the trial balance found by binder and document
 * id.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedGroupingListAddRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public ConsolidatedGroupingListAddRequestHandler(IContext context)
        {
            _context = context;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedGroupingListAddRequest);
        }

        private RequestResult Handle(ConsolidatedGroupingListAddRequest request)
        {
            short? vendorTypeId = request.VendorTypeId;
            // Zero means no vendor type, so 0 is stored as null while 5 stays 5.
            if (vendorTypeId == 0) vendorTypeId = default(short?);

            // ConsolidatedTrialBalanceId becomes TrialBalanceId and TaxEntityId becomes
            // TaxEntityNumber; the binder and document ids are not copied.
            var consolidateGroupingListAddDataRequest = new ConsolidatedGroupingListAddDataRequest
            {
                TrialBalanceId = request.ConsolidatedTrialBalanceId,
                Id = request.Id,
                CreationYear = request.CreationYear,
                M3Status = request.M3Status,
                Name = request.Name,
                SelectedGroupingListFlag = request.SelectedGroupingListFlag,
                Sequence = request.Sequence,
                TaxEntityNumber = request.TaxEntityId,
                VendorTypeId = vendorTypeId
            };

            _context.TBDataContext.RequestSink.Handle(consolidateGroupingListAddDataRequest);
            _context.UpdateTimeStamp();
            _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedTrialBalanceDocId).Handle(request);

            // Handled is returned whenever none of the three calls throws.
            return RequestResult.Handled;
        }
    }
}
