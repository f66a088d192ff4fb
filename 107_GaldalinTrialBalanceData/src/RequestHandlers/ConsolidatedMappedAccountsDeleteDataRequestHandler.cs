/*
 * Deletes a mapped account grouping. The request's trial balance id and grouping list id go into a
 * grouping list model, which the map-account-group queries use to remove it, and then the handler
 * reports completion.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class ConsolidatedMappedAccountsDeleteDataRequestHandler : IRequestHandler
	{
		readonly IMapAccountGroupDataQueries _dataQueries;

		public ConsolidatedMappedAccountsDeleteDataRequestHandler(IMapAccountGroupDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as ConsolidatedMappedAccountsDeleteDataRequest);
		}

		public RequestResult Handle(ConsolidatedMappedAccountsDeleteDataRequest request)
		{
            if(request == null) throw new ArgumentOutOfRangeException("request");

			var model = new GroupingListDataModel
			{
				TrialBalanceId = request.TrialBalanceId,
				Id = request.GroupingListId
			};
			// Both ids are copied unchanged. The model's Id holds the grouping list id, not a
			// trial balance id.
			_dataQueries.DeleteMapAccountGrouping(model);

			return RequestResult.Completed;
		}
	}
}
