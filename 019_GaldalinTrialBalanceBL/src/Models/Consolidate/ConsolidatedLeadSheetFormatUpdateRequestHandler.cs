/*
 * Rebuilds the lead sheet format of a consolidated trial balance from scratch. Every existing
 * format row is deleted first. Then one row is inserted for each subsidiary's column, in
 * subsidiary sequence order, followed by a row for each main consolidated column with Id 1, 2 or 3
 * and prior period 0. Sequence numbers run on without a break across both loops, starting at 1.
 * After the inserts, the timestamp is updated and the request is handed to the loaded trial
 * balance entity.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.Requests;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedLeadSheetFormatUpdateRequestHandler : IRequestHandler
    {
        #region Declarations
        
        /// <summary>
        /// Supplies the trial balance lookup, the data request sink used for every delete and
        /// insert, and the timestamp update.
        /// </summary>
        private readonly IContext _context;

        #endregion

        #region Constructors

        public ConsolidatedLeadSheetFormatUpdateRequestHandler(IContext context)
        {
            _context = context;
        }

        #endregion

        #region Public methods
        
        public RequestResult Handle(object request)
        {
            // The `as` cast yields null for any other request type, and the typed overload then
            // fails on its first read of `request`.
            return Handle(request as ConsolidatedLeadSheetFormatUpdateRequest);
        }

        public RequestResult Handle(ConsolidatedLeadSheetFormatUpdateRequest request)
        {
            var consolidatedTrialBalance = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId);
            
            // The delete must run before the inserts, otherwise the new rows would sit beside the
            // old ones.
            DeleteAllLeadSheetFormats(consolidatedTrialBalance);
                       
            // First insert all the columns of the subsidiaries
            var rowNumber = 1;
            foreach (var subsidiary in request.Subsidiaries.OrderBy(s => s.Sequence))
            {
                // `First` throws if no column has the subsidiary's column id, and `.Value` throws
                // when `ConsolidatedColumnId` is null.
                var subsidiaryColumn = consolidatedTrialBalance.Columns.First(c => c.Id == subsidiary.ConsolidatedColumnId.Value);

                var columnInsertRequest = new ConsolidatedLeadSheetFormatInsertDataRequest
                {
                    TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    ColumnId = subsidiaryColumn.Id,
                    ReferencedMappingIntId = 0,
                    BalanceTypeIntId = subsidiaryColumn.BalanceType.BalanceTypeIntId,
                    PriorPeriodNo = subsidiaryColumn.PriorPeriod.PriorPeriodNo,
                    Description = subsidiaryColumn.Description,
                    Abbreviation = subsidiaryColumn.Abbreviation,
                    Formula = subsidiaryColumn.Formula,
                    Sequence = rowNumber,
                    DoNotDeleteFlg = "F",
                    BlockedFlg = "F",
                    ReportListIntId = 0,
                    ShowDetailFlg = "F",
                    FormatIntId = 1
                };
                _context.TBDataContext.RequestSink.Handle(columnInsertRequest);
                // The counter carries into the second loop: with three subsidiaries, their rows
                // get sequences 1 to 3 and the main columns continue at 4.
                rowNumber++;
            }

            // Then insert the main consolidated columns that have a prior period number of zero
            var mainConsolidatedColumnIds = new List<short> { 1, 2, 3 }; // main consolidated column IDs are 1 to 3
            // The null check on `PriorPeriod` comes before the filter that reads `PriorPeriodNo`,
            // so columns without a prior period are skipped rather than dereferenced. Ordering by
            // Id places columns 1, 2 and 3 in that order.
            foreach (var column in consolidatedTrialBalance.Columns.Where(c => c.PriorPeriod != null).Where(c => c.PriorPeriod.PriorPeriodNo == 0).Where(c => mainConsolidatedColumnIds.Contains(c.Id)).OrderBy(c => c.Id).ToList())
            {
                var columnInsertRequest = new ConsolidatedLeadSheetFormatInsertDataRequest
                {
                    TrialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId,
                    ColumnId = column.Id,
                    ReferencedMappingIntId = 0,
                    BalanceTypeIntId = column.BalanceType.BalanceTypeIntId,
                    PriorPeriodNo = column.PriorPeriod.PriorPeriodNo,
                    Description = column.Description,
                    Abbreviation = column.Abbreviation,
                    Formula = column.Formula,
                    Sequence = rowNumber,
                    DoNotDeleteFlg = "F",
                    BlockedFlg = "F",
                    ReportListIntId = 0,
                    ShowDetailFlg = "F",
                    FormatIntId = 1
                };
                _context.TBDataContext.RequestSink.Handle(columnInsertRequest);
                rowNumber++;
            }

            _context.UpdateTimeStamp();
            // The entity is only notified after all data requests and the timestamp update have
            // been issued.
            consolidatedTrialBalance.Handle(request);
            return RequestResult.Success;
        }

        /// <summary>
        /// Removes every lead sheet format row keyed by the trial balance's internal id.
        /// </summary>
        private void DeleteAllLeadSheetFormats(ITrialBalanceEntity consolidatedTrialBalance)
        {
            var dataRequest = new LeadSheetFormatDeleteDataRequest() { TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId };
            _context.TBDataContext.RequestSink.Handle(dataRequest);
        }
        #endregion
    }
}
