/*
 * Routes account inserts from an untyped request. A bulk request goes to the bulk overload, and
 * any other input is cast to a single-insert request. Both typed overloads throw
 * ArgumentOutOfRangeException on null, pass the data to the injected account queries and return
 * Completed once that call returns.
 */
using Galdalin.TrialBalance.Data.Requests;
using Galdalin.TrialBalance.Data.Requests.Accounts;
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class AccountInsertDataRequestHandler : IRequestHandler
    {
        private readonly IAccountDataQueries _dataQueries;

        public AccountInsertDataRequestHandler(IAccountDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            var bulkInsertRequest = request as AccountBulkInsertDataRequest;
            if (bulkInsertRequest != null)
            {
                return Handle(bulkInsertRequest);
            }

            // Null, an unrelated type or anything else that is not a bulk request arrives here as
            // null and throws in the single-insert overload.
            return Handle(request as AccountInsertDataRequest);
        }

        public RequestResult Handle(AccountInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // A FundIntId of 0 is replaced with null on the request's own model before insert. For
            // example, 0 is written as no fund, while 5 passes through unchanged.
            if (request.Model.FundIntId == 0)
            {
                request.Model.FundIntId = null;
            }
            _dataQueries.InsertAccount(request.Model);
            return RequestResult.Completed;
        }

        public RequestResult Handle(AccountBulkInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            // The whole bulk request is passed on rather than a single model, so the queries read
            // the account list themselves.
            _dataQueries.InsertAccounts(request);
            return RequestResult.Completed;
        }
    }
}
