/*
 * Clears the subsidiaries stored for one trial balance. The request's TrialBalanceIntId is wrapped
 * in a ConsolidationDataModel and handed to the consolidation queries' DeleteSubsidiaries.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedSubsidiariesClearExistingDataRequestHandler : IRequestHandler
    {
        public ConsolidatedSubsidiariesClearExistingDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // A wrong-type or null object turns into null and is rejected by the typed overload
            // below.
            var consolidatedSubsidiariesClearExistingDataRequest = request as ConsolidatedSubsidiariesClearExistingDataRequest;

            return Handle(consolidatedSubsidiariesClearExistingDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiariesClearExistingDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // Only TrialBalanceIntId is set and every other property keeps its default, so the
            // delete call receives a model identified by the trial balance alone.
            var consolidationDataModel = new ConsolidationDataModel()
            {
                TrialBalanceIntId = request.TrialBalanceIntId
            };

            _dataQueries.DeleteSubsidiaries(consolidationDataModel);

            return RequestResult.Completed;
        }

        private readonly IConsolidationDataQueries _dataQueries;
    }
}
