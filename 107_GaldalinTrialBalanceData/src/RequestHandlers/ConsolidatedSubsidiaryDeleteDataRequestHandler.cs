/*
 * Builds a consolidation data model from a subsidiary delete request and hands it to the
 * consolidation queries' DeleteSubsidiary. The object overload casts with as and defers to the
 * typed overload. That overload throws ArgumentOutOfRangeException when the cast yields null, so a
 * null request and a request of another type both fail there. The full set of consolidation fields
 * is copied, not only the identifiers, so the query receives the whole row description.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedSubsidiaryDeleteDataRequestHandler : IRequestHandler
    {
        private readonly IConsolidationDataQueries _dataQueries;

        public ConsolidatedSubsidiaryDeleteDataRequestHandler(IConsolidationDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedSubsidiaryDeleteDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiaryDeleteDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }

            var dataModel = new ConsolidationDataModel
            {
                TrialBalanceIntId = request.TrialBalanceIntId,
                ConsolidatedColumnId = request.ConsolidatedColumnId,
                ConsolidationLevel = request.ConsolidationLevel,
                NumberOfPriorPeriodsToImport = request.NumberOfPriorPeriodsToImport,
                Sequence = request.Sequence,
                RoundToNearestDigit = request.RoundToNearestDigit,
                SubsidiaryColumnId = request.SubsidiaryColumnId,
                SubsidiaryDocGuid = request.SubsidiaryDocGuid,
                SubsidiaryGroupingListIntId = request.SubsidiaryGroupingListIntId,
                UseNameInThisTrialBalanceFlg = request.UseNameInThisTrialBalanceFlg,
            };

            // Completed is returned only after DeleteSubsidiary returns. An exception thrown by
            // the query reaches the caller instead.
            _dataQueries.DeleteSubsidiary(dataModel);
            return RequestResult.Completed;
        }
    }
}
