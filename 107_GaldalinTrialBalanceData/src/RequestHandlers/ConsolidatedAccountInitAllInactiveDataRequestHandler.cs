/*
 * Builds an account model from the request's trial balance id and rounding setting, and passes it
 * to the account queries to initialize all inactive accounts. It then returns a completed result.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
	public class ConsolidatedAccountInitAllInactiveDataRequestHandler : IRequestHandler
	{
		readonly IAccountDataQueries _dataQueries;

		public ConsolidatedAccountInitAllInactiveDataRequestHandler(IAccountDataQueries dataQueries)
		{
			_dataQueries = dataQueries;
		}

		public RequestResult Handle(object request)
		{
			return Handle(request as ConsolidatedAccountInitAllInactiveDataRequest);
		}

		public RequestResult Handle(ConsolidatedAccountInitAllInactiveDataRequest request)
		{
            if(request == null) throw new ArgumentOutOfRangeException("request");

			var model = new AccountDataModel
			{
				TrialBalanceIntId = request.TrialBalanceId,
				IsRoundingAccount = request.RoundingTo > 0 ? "T" : "F"
			};
			_dataQueries.InitAllInactiveAccounts(model);

			return RequestResult.Completed;
		}
	}
}
