/*
 * Rewrites the formula of an existing variance column, using a variance kind and two column ids
 * taken straight from the request. It does this by sending a column-update request through the
 * context's request sink. Abbreviation, description and balance type are copied from the current
 * column, so only the formula changes.
 */
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class VarianceViewColumnFormulaUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public VarianceViewColumnFormulaUpdateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the request is of any other type.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((VarianceViewColumnFormulaUpdateRequest)request);
        }

        /// <summary>
        /// Fails if either the trial balance or the column with the requested id is absent. No
        /// update request is sent in that case.
        /// </summary>
        private RequestResult Handle(VarianceViewColumnFormulaUpdateRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.Failure;

            var column = trialBalance.Columns.FirstOrDefault(c => c.Id == request.Id);
            if (column == null)
                return RequestResult.Failure;

            UpdateContext(trialBalance, column, request);

            return RequestResult.Success;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, IColumnEntity column, VarianceViewColumnFormulaUpdateRequest request)
        {
            // ReferencedId and PriorPeriodNumber are sent as null. The other descriptive fields
            // are resent unchanged, because the update request carries the whole column
            // definition.
            var columnUpdateRequest = new ColumnUpdateRequest
            {
                BinderGuid = trialBalance.BinderGuid,
                WorkpaperGuid = trialBalance.WorkpaperGuid,
                Id = request.Id,
                ReferencedId = null,
                BalanceTypeId = column.BalanceType.BalanceTypeIntId,
                PriorPeriodNumber = null,
                Abbreviation = column.Abbreviation,
                Description = column.Description,
                Formula = GetVarianceFormula(request.VarianceType, request.SumOfBetweenId, request.AndId)
            };

            _entityContext.RequestSink.Handle(columnUpdateRequest);
        }

        /// <summary>
        /// SumOfBetweenId and AndId become the first and second operands. For example,
        /// PercentAbsolute with ids 4 and 7 gives "APDIFF(4,7)". An unknown kind yields an empty
        /// formula.
        /// </summary>
        private string GetVarianceFormula(VarianceType varianceType, short firstColumnId, short secondColumnId)
        {
            var builder = new StringBuilder();
            switch (varianceType)
            {
                case VarianceType.Dollar:
                    builder.Append("DDIFF");
                    break;
                case VarianceType.DollarAbsolute:
                    builder.Append("ADDIFF");
                    break;
                case VarianceType.Percent:
                    builder.Append("PDIFF");
                    break;
                case VarianceType.PercentAbsolute:
                    builder.Append("APDIFF");
                    break;
                default:
                    return string.Empty;
            }
            builder.AppendFormat("({0},{1})", firstColumnId, secondColumnId);

            return builder.ToString();
        }
    }
}
