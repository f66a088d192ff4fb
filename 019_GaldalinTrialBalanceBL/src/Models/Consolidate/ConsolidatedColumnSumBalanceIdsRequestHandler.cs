/*
 * Finds the ids of two balance columns of a consolidated trial balance and writes them to the
 * request's results. The trial balance is loaded through the shared context for the request's
 * binder and consolidated document. Only columns with a prior period numbered 0 and a balance type
 * id of 1 or 3 are kept, sorted by that id.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public class ConsolidatedColumnSumBalanceIdsRequestHandler : IRequestHandler
    {
        private readonly IContext _context;
        
        public ConsolidatedColumnSumBalanceIdsRequestHandler(IContext context) {
            _context = context;
        }
        
        public RequestResult Handle(object request) {
            return Handle(request as ConsolidatedColumnSumBalanceIdsRequest);
        }
        
        public RequestResult Handle(ConsolidatedColumnSumBalanceIdsRequest request) {
            List<IColumnEntity> columns = _context.GetTrialBalance(request.BinderGuid, request.ConsolidatedDocId).Columns
                .Where(c => c.PriorPeriod != null)
                .Where(c => c.PriorPeriod.PriorPeriodNo == 0)
                .Where(c => c.BalanceType.BalanceTypeIntId == 1 || c.BalanceType.BalanceTypeIntId == 3)
                .OrderBy(c => c.BalanceType.BalanceTypeIntId)
                .ToList();
            // After the sort a type 1 column comes before a type 3 one, so index 0 becomes the
            // preconsolidated id and index 1 the consolidated id. Fewer than two matching columns
            // makes this indexing throw.
            request.Results.PreconsolidatedColumnId = columns[0].Id;
            request.Results.ConsolidatatedColumnId = columns[1].Id;
            return RequestResult.Success;
        }
    }
}
