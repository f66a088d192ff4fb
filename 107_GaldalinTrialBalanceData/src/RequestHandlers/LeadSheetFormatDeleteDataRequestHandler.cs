/*
 * Deletes lead-sheet format data for a trial balance. It wraps the request's TrialBalanceId in a
 * report lead-sheet format data model and passes that to the queries' Delete. A null or
 * differently typed request throws ArgumentException first.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.Requests;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class LeadSheetFormatDeleteDataRequestHandler : IRequestHandler
    {
        private readonly Queries.TbBin.IReportLeadSheetFormatDataQueries _dataQueries;

        public LeadSheetFormatDeleteDataRequestHandler(Queries.TbBin.IReportLeadSheetFormatDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as LeadSheetFormatDeleteDataRequest);
        }

        public RequestResult Handle(LeadSheetFormatDeleteDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentException("request");
            }

            // Only TrialBalanceIntId is set, and every other model field keeps its default value.
            var dataModel = new DataModels.TbBin.RptLeadSheetFormatDataModel
            {
                TrialBalanceIntId = request.TrialBalanceId
            };
            _dataQueries.Delete(dataModel);
            return RequestResult.Completed;
        }
    }
}
