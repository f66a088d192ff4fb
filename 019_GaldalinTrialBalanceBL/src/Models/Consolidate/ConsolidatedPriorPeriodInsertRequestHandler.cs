/*
 * Adds a prior period to a consolidated trial balance. It looks up the trial balance from the
 * context, writes a prior-period record, then writes a matching period record through the data
 * request sink. It then refreshes the context time stamp and finally hands the same request to the
 * trial balance entity.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.RequestHandlers;
using Galdalin.TrialBalance.Data.Requests;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedPriorPeriodInsertRequestHandler : IRequestHandler
    {
        private readonly IContext _context;

        #region Constructors

        public ConsolidatedPriorPeriodInsertRequestHandler(IContext context)
        {
            _context = context;
        }

        #endregion

        #region Handling Methods

        /// <summary>
        /// Entry point for untyped dispatch. `as` turns a request of any other type into null,
        /// which then fails on the first property read in the typed overload.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedPriorPeriodInsertRequest);
        }

        public RequestResult Handle(ConsolidatedPriorPeriodInsertRequest request)
        {
            // Both inserts key their rows by this entity's TrialBalanceIntId.
            var consolidatedTrialBalance = _context.GetTrialBalance(
                request.BinderGuid, request.ConsolidatedDocId
            );
            // The prior-period record is written before its period record. The entity sees the
            // request only after both writes and the time stamp update.
            InsertPriorPeriod(request, consolidatedTrialBalance);
            InsertPeriod(request, consolidatedTrialBalance);
            _context.UpdateTimeStamp();
            consolidatedTrialBalance.Handle(request);
            return RequestResult.Success;
        }

        private void InsertPeriod(ConsolidatedPriorPeriodInsertRequest request,
        Entities.ITrialBalanceEntity consolidatedTrialBalance)
        {
            // The period row reuses the request's number for PeriodIntNo, PeriodIntId and
            // PriorPeriodNo, so with PriorPeriodNo 3 all three are 3. It is flagged "F" for both
            // current and open.
            var periodDataRequest = new ConsolidatedPeriodInsertDataRequest
            {
                Model = new PeriodDataModel
                {
                    TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    PeriodTypeIntId = 0,
                    PeriodIntNo = request.PriorPeriodNo,
                    PeriodIntId = request.PriorPeriodNo,
                    IntYear = 1,
                    PriorYearNo = 0,
                    IsCurrentPeriodFlg = "F",
                    PeriodNoInYear = 0,
                    IsOpenFlg = "F",
                    PriorPeriodNo = request.PriorPeriodNo
                }
            };
            _context.TBDataContext.RequestSink.Handle(periodDataRequest);
        }

        private void InsertPriorPeriod(ConsolidatedPriorPeriodInsertRequest request,
            Entities.ITrialBalanceEntity consolidatedTrialBalance)
        {
            // Every prior period inserted here gets the same fixed name and abbreviation; only the
            // number and trial balance id vary.
            var priorPeriodDataRequest = new ConsolidatedPriorPeriodInsertDataRequest
            {
                Model = new PriorPeriodDataModel
                {
                    TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    PriorPeriodNo = request.PriorPeriodNo,
                    Name = "Consolidation",
                    Abbreviation = "Col PP"
                }
            };
            _context.TBDataContext.RequestSink.Handle(priorPeriodDataRequest);
        }

        #endregion
    }


}
