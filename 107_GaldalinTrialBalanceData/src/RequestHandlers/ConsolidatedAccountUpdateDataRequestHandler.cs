/*
 * Casts an untyped request to a consolidated account update and passes its Model to UpdateAccount
 * on the account queries. A failed cast or a null input becomes null and throws
 * ArgumentOutOfRangeException before any write. Completed means only that UpdateAccount returned
 * without throwing.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedAccountUpdateDataRequestHandler : IRequestHandler
    {
        private readonly IAccountDataQueries _dataQueries;

        public ConsolidatedAccountUpdateDataRequestHandler(IAccountDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedAccountUpdateDataRequest);
        }

        public RequestResult Handle(ConsolidatedAccountUpdateDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            _dataQueries.UpdateAccount(request.Model);
            return RequestResult.Completed;
        }
    }
}
