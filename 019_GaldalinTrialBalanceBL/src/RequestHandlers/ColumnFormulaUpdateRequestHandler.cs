/*
 * Rewrites a trial-balance column's formula so that it sums two other columns. The handler finds
 * the column by Id inside the trial balance fetched from the context. It then copies the column's
 * existing properties into a ColumnUpdateRequest, replacing only the formula, and sends that
 * request back through the context's request sink, so the general column-update handler makes the
 * actual change. If the trial balance or the column is missing, the handler returns Failure before
 * anything is dispatched.
 */
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ColumnFormulaUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        

        public ColumnFormulaUpdateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// This is a direct cast, so a request of any other type throws InvalidCastException
        /// instead of returning Failure.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((ColumnFormulaUpdateRequest)request);
        }

        private RequestResult Handle(ColumnFormulaUpdateRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
            {
                return RequestResult.Failure;
            }

            var column = trialBalance.Columns.FirstOrDefault(c => c.Id == request.Id);
            if (column == null)
            {
                return RequestResult.Failure;
            }

            UpdateContext(trialBalance, column, request);

            return RequestResult.Success;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, IColumnEntity column, ColumnFormulaUpdateRequest request)
        {
            // The unchanged fields are copied from the current column so that the update keeps
            // them. PriorPeriodNumber stays null when the column has no prior period.
            var updateColumnRequest = new ColumnUpdateRequest
            {
                BinderGuid = trialBalance.BinderGuid,
                WorkpaperGuid = trialBalance.WorkpaperGuid,
                Id = request.Id,
                ReferencedId = column.ReferencedId,
                BalanceTypeId = column.BalanceType.BalanceTypeIntId,
                PriorPeriodNumber = column.PriorPeriod?.PriorPeriodNo,
                Abbreviation = column.Abbreviation,
                Description = column.Description,
                Formula = GetBalanceFormula(request.SumOfBetweenId, request.AndId)
            };
            // Success is reported as soon as this update has been dispatched.
            _entityContext.RequestSink.Handle(updateColumnRequest);
        }

        /// <summary>
        /// With a first id of 3 and a second id of 7, the result is "SUM(3,7)".
        /// </summary>
        private string GetBalanceFormula(short firstColumnId, short secondColumnId)
        {
            var formulaBuilder = new StringBuilder();
            formulaBuilder.AppendFormat("SUM({0},{1})", firstColumnId, secondColumnId);
            return formulaBuilder.ToString();
        }
    }
}
