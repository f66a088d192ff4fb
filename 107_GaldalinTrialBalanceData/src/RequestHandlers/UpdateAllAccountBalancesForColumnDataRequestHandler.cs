/*
 * Updates all account balances for one column by passing the request's trial balance, column id
 * and amount to the balance queries, then reporting completion.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{

    public class UpdateAllAccountBalancesForColumnDataRequestHandler : IRequestHandler
    {
        readonly IBalanceDataQueries _dataQueries;

    	public UpdateAllAccountBalancesForColumnDataRequestHandler(IBalanceDataQueries dataQueries)
        {
			_dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // This check catches only a null argument. A non-null object of another type becomes
            // null through the cast and is caught by the second check instead.
            if(request == null) throw new ArgumentNullException("request");
            return Handle(request as UpdateAllAccountBalancesForColumnDataRequest);
        }

        public RequestResult Handle(UpdateAllAccountBalancesForColumnDataRequest request)
        {
            if(request == null) throw new ArgumentNullException("request");
            _dataQueries.UpdateAllAccountBalancesForColumn(request.TrialBalance, request.ColumnId, request.Amount);
            return RequestResult.Completed;
        }
    }
}
