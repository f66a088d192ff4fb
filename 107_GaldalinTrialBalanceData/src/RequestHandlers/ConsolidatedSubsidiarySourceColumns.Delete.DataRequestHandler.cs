/*
 * Deletes a subsidiary source column. The request's ColumnId and TrialBalanceId are put into a new
 * ColumnDataModel, which is passed to the column queries' DeleteSubsidiarySourceColumn.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedSubsidiarySourceColumnsDeleteDataRequestHandler : IRequestHandler
    {
        public ConsolidatedSubsidiarySourceColumnsDeleteDataRequestHandler(IColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            var consolidatedSubsidiarySourceColumnsDeleteDataRequest = request as ConsolidatedSubsidiarySourceColumnsDeleteDataRequest;

            return Handle(consolidatedSubsidiarySourceColumnsDeleteDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiarySourceColumnsDeleteDataRequest request)
        {
            // Here a null or wrong-type request raises ArgumentException, and its single string
            // argument is the message rather than the parameter name, unlike the
            // ArgumentOutOfRangeException used by the other handlers.
            if (request == null)
            {
                throw new ArgumentException(nameof(request));
            }

            // Only Id and TrialBalanceId are set, and the model's other properties keep their
            // defaults.
            var columnDataModel = new ColumnDataModel()
            {
                Id = request.ColumnId,
                TrialBalanceId = request.TrialBalanceId
            };

            _dataQueries.DeleteSubsidiarySourceColumn(columnDataModel);

            return RequestResult.Completed;
        }

        private readonly IColumnDataQueries _dataQueries;
    }
}
