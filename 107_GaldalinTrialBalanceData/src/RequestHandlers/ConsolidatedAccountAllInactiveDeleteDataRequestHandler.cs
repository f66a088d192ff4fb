/*
 * Builds a trial balance model that carries only the request's trial balance id and asks the
 * account queries to delete inactive accounts for it. The caller gets back only a completed
 * result.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class ConsolidatedAccountAllInactiveDeleteDataRequestHandler : IRequestHandler
	{
		readonly IAccountDataQueries _dataQueries;

		public ConsolidatedAccountAllInactiveDeleteDataRequestHandler(IAccountDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
		}

		public RequestResult Handle(object request)
		{
			// The as cast turns a request of another type into null, so both a null and a
			// mismatched request end in the ArgumentOutOfRangeException below.
			return Handle(request as ConsolidatedAccountAllInactiveDeleteDataRequest);
		}

		public RequestResult Handle(ConsolidatedAccountAllInactiveDeleteDataRequest request)
		{
            if(request == null) throw new ArgumentOutOfRangeException("request");

			var model = new TrialBalanceDataModel
			{
				TrialBalanceIntId = request.TrialBalanceId
			};
			_dataQueries.DeleteInactiveAccounts(model);

			return RequestResult.Completed;
		}
	}
}
