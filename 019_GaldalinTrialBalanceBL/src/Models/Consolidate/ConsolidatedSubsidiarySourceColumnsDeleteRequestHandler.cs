/*
 * Deletes consolidated columns that no listed subsidiary maps to, plus workpaper-reference columns
 * that reach those columns through one intermediate column. It resolves the trial balance from the
 * context and gathers both column sets. It sends one delete data request per column, refreshes the
 * context time stamp, and then passes the request to the trial balance entity.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models.Consolidate;
using Galdalin.TrialBalance.Data.Requests;
using PostSharp.Patterns.Diagnostics;

#endregion

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{

    public class ConsolidatedSubsidiarySourceColumnsDeleteRequestHandler
        : IRequestHandler
    {
        private readonly IContext _context;

        #region Constructors

        public ConsolidatedSubsidiarySourceColumnsDeleteRequestHandler(IContext context)
        {
            _context = context;
        }

        #endregion

        #region Handling Methods

        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedSubsidiarySourceColumnsDeleteRequest);
        }

        public RequestResult Handle(ConsolidatedSubsidiarySourceColumnsDeleteRequest request)
        {
            var consolidatedTrialBalance = _context.GetTrialBalance(
                request.BinderGuid, request.ConsolidatedDocId
            );
            // Candidates are non-null columns of balance type 103 with Id at or above 10000 whose
            // Id matches no subsidiary's ConsolidatedColumnId. An empty Subsidiaries list makes
            // All true, so every such column is chosen.
            var subsidiaryColumns = consolidatedTrialBalance.Columns
                .Where(c => c != null)
                .Where(c => c.BalanceType.BalanceTypeIntId == 103)
                .Where(c => c.Id >= 10000)
                .Where(c => request.Subsidiaries.All(
                    s => s.ConsolidatedColumnId != c.Id)
                )
                .ToList();
            // Two-hop match: take subsidiary column 10005, a column 12 whose ReferencedId is
            // 10005, and a workpaper-reference column 40 whose ReferencedId is 12. Column 40 is
            // selected, though column 12 itself is not.
            var subsidiaryOptionalAutomatedSourcedColumns = consolidatedTrialBalance.Columns
                .Where(c => c != null)
                .Where(c => c.BalanceType.Category == BalanceTypeCategory.WorkpaperReference)
                .Where(c => subsidiaryColumns.Any(
                    sc => consolidatedTrialBalance.Columns.Where(
                        ppsc => ppsc != null && ppsc.ReferencedId == sc.Id).Any(
                        ppsc => ppsc.Id == c.ReferencedId))
                ).ToList();
            var columns = new List<IColumnEntity>();
            columns.AddRange(subsidiaryColumns);
            columns.AddRange(subsidiaryOptionalAutomatedSourcedColumns);
            // Each column is deleted by its own data request keyed by column Id and trial balance
            // id, with subsidiary columns sent before the referencing columns.
            foreach (var column in columns)
            {
                var dataRequest = new ConsolidatedSubsidiarySourceColumnsDeleteDataRequest
                {
                    ColumnId = column.Id,
                    TrialBalanceId = consolidatedTrialBalance.DataModel.TrialBalanceIntId
                };
                _context.TBDataContext.RequestSink.Handle(dataRequest);
            }
            _context.UpdateTimeStamp();
            consolidatedTrialBalance.Handle(request);
            return RequestResult.Success;
        }

        #endregion
    }
}
