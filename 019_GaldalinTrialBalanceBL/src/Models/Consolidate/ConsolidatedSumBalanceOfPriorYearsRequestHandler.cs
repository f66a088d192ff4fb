/*
 * Recalculates consolidated balances over a number of prior periods. It first asks for the ids of
 * the preconsolidated and consolidated columns and stops with an exception if they are not found.
 * It then deletes old values in those columns for the requested period count. After that it runs
 * the calculation data request, updates the context timestamp and hands the request to the trial
 * balance entity. The cleanup must come before the calculation, so the calculation runs on the
 * cleared columns.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using System;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Data.Requests;
    using Galdalin.TrialBalance.Infrastructure;

    public class ConsolidatedSumBalanceOfPriorYearsRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        private readonly IErrorHandler _errorHandler;

        // -----------------------------------------------
        public ConsolidatedSumBalanceOfPriorYearsRequestHandler(IContext context, IErrorHandler errorHandler)
        {
            _context = context;
            _errorHandler = errorHandler;
        }

        // -----------------------------------------------
        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedSumBalanceOfPriorYearsRequest);
        }

        // -----------------------------------------------
        public RequestResult Handle(ConsolidatedSumBalanceOfPriorYearsRequest request)
        {
            // The trial balance entity is fetched first; its TrialBalanceIntId is used by every
            // data request below.
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);

            // get ids of preconsolidatedColumn and consolidatedColumn
            var columnIdsdataRequest = new ConsolidatedColumnSumBalanceIdsRequest
                                       {
                                           BinderGuid = request.BinderGuid,
                                           ConsolidatedDocId = request.ConsolidatedDocId
                                       };

            // This lookup goes through the context's own RequestSink, while the deletes and the
            // calculation use TBDataContext.RequestSink.
            _context.RequestSink.Handle(columnIdsdataRequest);

            // A null Results throws before anything is deleted or calculated, using a message from
            // the error handler with an empty argument.
            if (columnIdsdataRequest.Results == null)
            {
                throw new Exception(_errorHandler.GetMessage(MessageId.UnableToFindPrecoulumnConcolumnFromConsolidatedTb, ""));
            }

            // Skipped inside when NumberOfPriorPeriods is not positive, but the calculation below
            // still runs in that case.
            CleanupOldValuesThatWillOccupyTheCurrentConsolidation(request, consolidatedTrialBalance, columnIdsdataRequest);

            var calculateBalanceDataRequest = new ConsolidatedCalculateBalanceDataRequest
                                              {
                                                  TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                  NumberOfPriorPeriods = request.NumberOfPriorPeriods
                                              };

            // The timestamp is updated only after the calculation request has been handled.
            _context.TBDataContext.RequestSink.Handle(calculateBalanceDataRequest);
            _context.UpdateTimeStamp();

            // When NumberOfPriorPeriods is 1, the entity already received this same request during
            // cleanup, so it handles it twice.
            consolidatedTrialBalance.Handle(request);

            return default(RequestResult);
        }

        // -----------------------------------------------
        private void CleanupOldValuesThatWillOccupyTheCurrentConsolidation(
            ConsolidatedSumBalanceOfPriorYearsRequest request,
            ITrialBalanceEntity consolidatedTrialBalance,
            ConsolidatedColumnSumBalanceIdsRequest getColumnIdsdataRequest)
        {
            // Zero or negative period counts delete nothing.
            if (request.NumberOfPriorPeriods <= 0)
                return;

            // A single period uses one dedicated request that covers both column ids, instead of
            // two range deletes.
            if (request.NumberOfPriorPeriods == 1)
            {
                var deleteOnePriorPeriodRequest = new ConsolidatedPreconsolAndConsolDeleteOnePriorPeriodDataRequest
                                                  {
                                                      TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                      PreconsolidatedColumnId = getColumnIdsdataRequest.Results.PreconsolidatedColumnId,
                                                      ConsolidatatedColumnId = getColumnIdsdataRequest.Results.ConsolidatatedColumnId
                                                  };

                _context.TBDataContext.RequestSink.Handle(deleteOnePriorPeriodRequest);
                // Within cleanup, only this branch passes the request to the entity.
                consolidatedTrialBalance.Handle(request);
                return;
            }

            var preconsolidatedColumnId = getColumnIdsdataRequest.Results.PreconsolidatedColumnId;
            var consolidatatedColumnId = getColumnIdsdataRequest.Results.ConsolidatatedColumnId;

            // Deletes a run of NumberOfPriorPeriods columns starting at the preconsolidated
            // column. For example, start id 20 with 3 periods clears columns 20 to 22; the end id
            // is cast to short.
            var deletePreconsolidatedColumnsRequest = new ConsolidatedPreconsolAndConsulRangeDeleteDataRequest
                                                      {
                                                          TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                          StartColumnId = preconsolidatedColumnId,
                                                          EndColumnId = (short)(preconsolidatedColumnId + request.NumberOfPriorPeriods - 1)
                                                      };

            _context.TBDataContext.RequestSink.Handle(deletePreconsolidatedColumnsRequest);

            // Same range rule for the consolidated column. For example, start id 40 with 3 periods
            // clears columns 40 to 42.
            var deleteConsolidatedColumnsRequest = new ConsolidatedPreconsolAndConsulRangeDeleteDataRequest
                                                   {
                                                       TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                                                       StartColumnId = consolidatatedColumnId,
                                                       EndColumnId = (short)(consolidatatedColumnId + request.NumberOfPriorPeriods - 1)
                                                   };

            _context.TBDataContext.RequestSink.Handle(deleteConsolidatedColumnsRequest);
        }
    }
}
