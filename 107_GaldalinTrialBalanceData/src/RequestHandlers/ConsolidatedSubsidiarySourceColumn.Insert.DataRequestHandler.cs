/*
 * Inserts a subsidiary source column through the column queries after normalising two of the
 * model's nullable fields. Certain values in ReferencedId and PriorPeriodNumber are turned into
 * null on the request's own model before AddSubsidiarySourceColumn is called, so the caller's
 * object is changed as well.
 */
namespace Galdalin.TrialBalance.Data.RequestHandlers
{
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.Data.Queries.TbBin;
    using Galdalin.TrialBalance.Data.Requests;
    using System;

    public class ConsolidatedSubsidiarySourceColumnInsertDataRequestHandler : IRequestHandler
    {
        public ConsolidatedSubsidiarySourceColumnInsertDataRequestHandler(IColumnDataQueries dataQueries)
        {
            _dataQueries = dataQueries;
        }

        public RequestResult Handle(object request)
        {
            var consolidatedSubsidiarySourceColumnInsertDataRequest = request as ConsolidatedSubsidiarySourceColumnInsertDataRequest;

            return Handle(consolidatedSubsidiarySourceColumnInsertDataRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiarySourceColumnInsertDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // A missing Model is rejected with the same exception and the same parameter name as a
            // missing request.
            if (request.Model == null)
            {
                throw new ArgumentOutOfRangeException(nameof(request));
            }

            // ReferencedId values of -2 and 0 both become null, and anything else, such as 5, is
            // stored unchanged.
            if (request.Model.ReferencedId != null && request.Model.ReferencedId == -2)
            {
                request.Model.ReferencedId = null;
            }

            if (request.Model.ReferencedId != null && request.Model.ReferencedId == 0)
            {
                request.Model.ReferencedId = null;
            }

            // PriorPeriodNumber is cleared only for -2, so a value of 0 stays 0.
            if (request.Model.PriorPeriodNumber != null && request.Model.PriorPeriodNumber == -2)
            {
                request.Model.PriorPeriodNumber = null;
            }

            _dataQueries.AddSubsidiarySourceColumn(request.Model);

            return RequestResult.Completed;
        }

        private readonly IColumnDataQueries _dataQueries;
    }
}
