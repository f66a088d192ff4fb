/*
 * Updates a grouping list. The handler copies the request's fields into a data request, sends it
 * to the data layer and refreshes the context time stamp. It then passes the original request to
 * the trial balance entity found by binder GUID and TrialBalanceDocId. Once the request has the
 * right type, the result is always Succeeded.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;
using System;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class GroupingListUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        public GroupingListUpdateRequestHandler(IContext context)
        {
            _context = context;
        }

        public RequestResult Handle(object request)
        {
            // as yields null for any other type, and the typed overload turns that null into an
            // ArgumentException.
            return Handle(request as GroupingListUpdateRequest);
        }

        public RequestResult Handle(GroupingListUpdateRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("Request wasn't an UpdateGroupingList");
            }

            // TaxEntityId is sent as TaxEntityNumber; every other field keeps its name.
            var updateGroupingListRequest = new GroupingListUpdateDataRequest
                {
                    TrialBalanceId = request.TrialBalanceId,
                    Id = request.Id,
                    CreationYear = request.CreationYear,
                    M3Status = request.M3Status,
                    Name = request.Name,
                    SelectedGroupingListFlag = request.SelectedGroupingListFlag,
                    Sequence = request.Sequence,
                    TaxEntityNumber = request.TaxEntityId,
                    VendorTypeId = request.VendorTypeId
                };

            _context.TBDataContext.RequestSink.Handle(updateGroupingListRequest);
            _context.UpdateTimeStamp();

            // The entity gets the same request object, and only after the data write and the time
            // stamp refresh.
            _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceDocId).Handle(request);

            return RequestResult.Succeeded;
        }
    }
}
