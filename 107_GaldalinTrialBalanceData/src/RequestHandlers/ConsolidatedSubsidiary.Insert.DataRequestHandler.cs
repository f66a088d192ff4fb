/*
 * Inserts one subsidiary link for a consolidated trial balance. The request's fields are copied
 * one for one into a new ConsolidationDataModel, which goes to the consolidation queries'
 * InsertSubsidiary. Nothing is validated or converted on the way, so the values the request
 * carries reach the database call unchanged.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedSubsidiaryInsertDataRequestHandler : IRequestHandler
    {
        public ConsolidatedSubsidiaryInsertDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            // as turns a wrong-type or null object into null, which the typed overload rejects
            // with ArgumentOutOfRangeException.
            var consolidatedSubsidiaryInsertDataRequest = request as ConsolidatedSubsidiaryInsertDataRequest;

            return Handle(consolidatedSubsidiaryInsertDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiaryInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // The model is built fresh for each call, so a field added to the request must also be
            // copied here, or InsertSubsidiary receives that property's default value.
            var consolidationDataModel = new ConsolidationDataModel()
            {
                TrialBalanceIntId = request.TrialBalanceIntId,
                ConsolidatedColumnId = request.ConsolidatedColumnId,
                SubsidiaryDocGuid = request.SubsidiaryDocGuid,
                SubsidiaryGroupingListIntId = request.SubsidiaryGroupingListIntId,
                SubsidiaryColumnId = request.SubsidiaryColumnId,
                ConsolidationLevel = request.ConsolidationLevel,
                NumberOfPriorPeriodsToImport = request.NumberOfPriorPeriodsToImport,
                RoundToNearestDigit = request.RoundToNearestDigit,
                Sequence = request.Sequence,
                UseNameInThisTrialBalanceFlg = request.UseNameInThisTrialBalanceFlg
            };

            _dataQueries.InsertSubsidiary(consolidationDataModel);

            return RequestResult.Completed;
        }

        private readonly IConsolidationDataQueries _dataQueries;
    }
}
