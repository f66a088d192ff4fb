/*
 * Resorts the groupings of a consolidated trial balance. The handler copies the trial balance id
 * and grouping list id from the request into a new GroupingDataModel and hands it to
 * ResortGroupings. A null or mistyped request throws ArgumentOutOfRangeException after the cast.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedGroupingResortDataRequestHandler : IRequestHandler
    {
        private readonly IGroupingDataQueries _dataQueries;

        public ConsolidatedGroupingResortDataRequestHandler(IGroupingDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedGroupingResortDataRequest);
        }

        public RequestResult Handle(ConsolidatedGroupingResortDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // Only these two ids are set, so every other member of the model keeps its default
            // value when ResortGroupings receives it.
            var model = new GroupingDataModel
            {
                TrialBalanceId = request.TrialBalanceId,
                GroupingListId = request.GroupingListId
            };
            _dataQueries.ResortGroupings(model);
            return RequestResult.Completed;
        }
    }
}
