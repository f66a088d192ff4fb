/*
 * Builds a lead sheet format row from a consolidated insert request and passes it to Insert on the
 * report format queries. The untyped entry point casts first, and null or a foreign type throws
 * ArgumentOutOfRangeException. Completed is returned once the insert call returns.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    public class ConsolidatedLeadSheetFormatInsertDataRequestHandler : IRequestHandler
    {
        private readonly IReportLeadSheetFormatDataQueries _dataQueries;

        public ConsolidatedLeadSheetFormatInsertDataRequestHandler(IReportLeadSheetFormatDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedLeadSheetFormatInsertDataRequest);
        }

        public RequestResult Handle(ConsolidatedLeadSheetFormatInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException("request");
            }
            short? referencedMappingIntId = request.ReferencedMappingIntId;
            // A referenced mapping id of 0 is stored as null. For example, 0 becomes no referenced
            // mapping, while 3 is kept. The request itself is not changed, because the value is
            // adjusted in a local copy.
            if (referencedMappingIntId == 0)
            {
                referencedMappingIntId = null;
            }
            // Every request field is copied one to one, except ReferencedMappingIntId, which uses
            // the adjusted local value. A new field on the request is therefore not stored until
            // it is added here.
            var rptLeadSheetFormatDataModel = new RptLeadSheetFormatDataModel
            {
                TrialBalanceIntId = request.TrialBalanceIntId,
                ColumnId = request.ColumnId,
                ReferencedMappingIntId = referencedMappingIntId,
                BalanceTypeIntId = request.BalanceTypeIntId,
                PriorPeriodNo = request.PriorPeriodNo,
                Description = request.Description,
                Abbreviation = request.Abbreviation,
                Formula = request.Formula,
                Sequence = request.Sequence,
                DoNotDeleteFlg = request.DoNotDeleteFlg,
                BlockedFlg = request.BlockedFlg,
                ReportListIntId = request.ReportListIntId,
                ShowDetailFlg = request.ShowDetailFlg,
                FormatIntId = request.FormatIntId
            };
            _dataQueries.Insert(rptLeadSheetFormatDataModel);
            return RequestResult.Completed;
        }
    }
}
