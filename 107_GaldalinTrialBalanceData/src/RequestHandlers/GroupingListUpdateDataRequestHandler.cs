/*
 * Maps a grouping-list update request onto a grouping-list data model and passes it to the
 * queries' UpdateGroupingList. The object overload casts with as, so a null or differently typed
 * request throws ArgumentException in the typed overload. All fields except VendorTypeId are
 * copied unchanged.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class GroupingListUpdateDataRequestHandler : IRequestHandler
    {
        private readonly Queries.TbBin.IGroupingListDataQueries _dataQueries;

        public GroupingListUpdateDataRequestHandler(Queries.TbBin.IGroupingListDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as GroupingListUpdateDataRequest);
        }

        public RequestResult Handle(GroupingListUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // A VendorTypeId of zero is stored as null: a request with VendorTypeId 0 yields a
            // model whose VendorTypeId has no value, while a request with 5 keeps 5. The cast to
            // short? gives the conditional a nullable type, so both branches fit.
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
                VendorTypeId = request.VendorTypeId == 0 ? (short?)null : request.VendorTypeId
            };
            _dataQueries.UpdateGroupingList(dataModel);
            return RequestResult.Completed;
        }
    }
}
