/*
 * Records that an account is mapped to a grouping within a trial balance. The request's three ids
 * are copied into a MapAccountGroupingDataModel, which is passed to AddMappedAccount.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class MappedAccountAddDataRequestHandler : IRequestHandler
    {
        public MappedAccountAddDataRequestHandler(IMapAccountGroupDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // A wrong-type or null object becomes null and is rejected with
            // ArgumentOutOfRangeException by the typed overload.
            var mappedAccountAddDataRequest = request as MappedAccountAddDataRequest;

            return Handle(mappedAccountAddDataRequest);
        }

        public RequestResult Handle(MappedAccountAddDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // The property names differ between request and model: TrialBalanceId goes to
            // TrialBalanceIntId, AccountId to AccountIntId and GroupId to GroupingIntId.
            var mapAccountGroupingDataModel = new MapAccountGroupingDataModel
            {
                TrialBalanceIntId = request.TrialBalanceId,
                AccountIntId = request.AccountId,
                GroupingIntId = request.GroupId
            };

            _dataQueries.AddMappedAccount(mapAccountGroupingDataModel);

            return RequestResult.Completed;
        }

        private readonly IMapAccountGroupDataQueries _dataQueries;
    }
}
