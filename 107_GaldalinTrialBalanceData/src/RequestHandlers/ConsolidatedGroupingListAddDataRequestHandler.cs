/*
 * Turns a consolidated grouping-list add request into a grouping-list data model and passes it to
 * the grouping-list queries for insertion. The untyped Handle casts with as and forwards to the
 * typed overload. A request of any other type therefore arrives there as null and is rejected with
 * ArgumentException. The handler keeps no state beyond the injected queries object.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedGroupingListAddDataRequestHandler : IRequestHandler
    {
        private readonly Queries.TbBin.IGroupingListDataQueries _dataQueries;

        public ConsolidatedGroupingListAddDataRequestHandler(Queries.TbBin.IGroupingListDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedGroupingListAddDataRequest);
        }

        public RequestResult Handle(ConsolidatedGroupingListAddDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // Every request field is copied unchanged, including VendorTypeId. Unlike
            // GroupingListUpdateDataRequestHandler, this handler does not turn a zero vendor type
            // into null.
            var dataModel = new DataModels.TbBin.GroupingListDataModel
            {
                TrialBalanceId = request.TrialBalanceId,
                Id = request.Id,
                CreationYear = request.CreationYear,
                M3Status = request.M3Status,
                Name = request.Name,
                SelectedGroupingListFlag = request.SelectedGroupingListFlag,
                Sequence = request.Sequence,
                TaxEntityNumber = request.TaxEntityNumber,
                VendorTypeId = request.VendorTypeId
            };
            _dataQueries.NewConsolidatedGroupingList(dataModel);
            return RequestResult.Completed;
        }
    }
}
