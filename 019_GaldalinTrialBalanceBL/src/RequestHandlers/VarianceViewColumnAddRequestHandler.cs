/*
 * Adds a variance column to a trial-balance view by issuing two nested requests through the
 * context's request sink. The first request creates the column, and the second places it in the
 * view. The handler finds the trial balance and the target view, then picks the first two
 * balance-category columns of that view in sequence order as the formula operands. It also derives
 * a unique abbreviation and description by numbering past existing ones. The column must be
 * created first, because the view-column request needs the new column's id.
 */
using System;
using System.Linq;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class VarianceViewColumnAddRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public VarianceViewColumnAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// The cast throws InvalidCastException if the request is of any other type.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((VarianceViewColumnAddRequest)request);
        }

        private RequestResult Handle(VarianceViewColumnAddRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.Failure;

            UpdateContext(trialBalance, request);

            return RequestResult.Success;
        }

        /// <summary>
        /// A missing view returns quietly, so the caller still receives Success and no column is
        /// created.
        /// </summary>
        private void UpdateContext(ITrialBalanceEntity trialBalance, VarianceViewColumnAddRequest request)
        {
            var view = trialBalance.Tbviews.FirstOrDefault(v => v.Id == request.TbviewIntId);
            if (view == null)
                return;

            // The order matters: the view-column request below needs the id of the column created
            // here.
            var column = UpdateContext_Column(trialBalance, view, request);
            UpdateContext_ViewColumn(trialBalance, column, request);
        }

        /// <summary>
        /// The view must hold at least two balance-category columns, otherwise First throws
        /// InvalidOperationException. With balance columns at sequences 1, 2 and 4, the operands
        /// are the ones at 1 and 2.
        /// </summary>
        private IColumnEntity UpdateContext_Column(ITrialBalanceEntity trialBalance, ITbviewEntity view, VarianceViewColumnAddRequest request)
        {
            var firstColumn = view.ViewColumns
                .OrderBy(vc => vc.Sequence)
                .First(vc => vc.Column.BalanceType.Category == BalanceTypeCategory.Balance);

            var secondColumn = view.ViewColumns
                .OrderBy(vc => vc.Sequence)
                .First(vc => vc.Column.BalanceType.Category == BalanceTypeCategory.Balance && vc != firstColumn);

            // The trial balance must define a Variance-category balance type, or First throws.
            // ReferencedId and PriorPeriodNumber are sent as null for a variance column.
            var varianceColumnRequest = new ColumnAddRequest
            {
                BinderGuid = trialBalance.BinderGuid,
                WorkpaperGuid = trialBalance.WorkpaperGuid,
                ReferencedId = null,
                BalanceTypeId = trialBalance.BalanceTypes.First(bt => bt.Category == BalanceTypeCategory.Variance).BalanceTypeIntId,
                PriorPeriodNumber = null,
                Abbreviation = GetVarianceAbbreviation(trialBalance, request.VarianceType),
                Description = GetVarianceDescription(trialBalance, request.VarianceType),
                Formula = GetVarianceFormula(request.VarianceType, firstColumn, secondColumn)
            };
            _entityContext.RequestSink.Handle(varianceColumnRequest);
            // The id is read back from the nested request after it is handled and copied onto the
            // incoming request, so the caller can see it. It is then used to look up the new
            // column.
            request.Id = varianceColumnRequest.Id;

            var column = trialBalance.Columns.First(c => c.Id == request.Id);
            return column;
        }

        private void UpdateContext_ViewColumn(ITrialBalanceEntity trialBalance, IColumnEntity column, VarianceViewColumnAddRequest request)
        {
            var viewColumnRequest = new ViewColumnAddRequest
            {
                BinderGuid = trialBalance.BinderGuid,
                WorkpaperGuid = trialBalance.WorkpaperGuid,
                TbviewIntId = request.TbviewIntId,
                Id = column.Id,
                Sequence = request.Sequence
            };

            _entityContext.RequestSink.Handle(viewColumnRequest);
        }

        /// <summary>
        /// Dollar kinds share one prefix and percent kinds share another. Unknown kinds yield an
        /// empty string.
        /// </summary>
        private string GetVarianceAbbreviation(ITrialBalanceEntity trialBalance, VarianceType varianceType)
        {
            switch (varianceType)
            {
                case VarianceType.Dollar:
                case VarianceType.DollarAbsolute:
                    return GetContextVarianceAbbreviation(trialBalance, "$ Var");
                case VarianceType.Percent:
                case VarianceType.PercentAbsolute:
                    return GetContextVarianceAbbreviation(trialBalance, "% Var");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the prefix, numbered one past the highest number already used after it. A bare
        /// prefix counts as 0, "prefixN" counts as N+1, and a non-numeric suffix such as "$
        /// Variance" is ignored. For example, existing "$ Var" and "$ Var2" give values 0 and 3, so
        /// the result is "$ Var3". With only "$ Var", the value is 0, the exact match forces 1, and
        /// the result is "$ Var1". With none, the bare prefix is returned.
        /// </summary>
        private string GetContextVarianceAbbreviation(ITrialBalanceEntity trialBalance, string abbreviation)
        {
            var lastNumber = trialBalance.Columns
                .Where(c => c.Abbreviation.StartsWith(abbreviation))
                .Select(c =>
                {
                    var segments = c.Abbreviation.Split(new[] {abbreviation}, StringSplitOptions.RemoveEmptyEntries);
                    if (!segments.Any()) return 0;

                    int id;
                    return int.TryParse(segments[0], out id) ? (int?) id + 1 : null;
                })
                .Where(id => id.HasValue)
                .OrderBy(id => id.Value)
                .LastOrDefault();

            var number = lastNumber.GetValueOrDefault(0);
            // A lone bare prefix yields 0, the same as no match, so the exact-match check tells
            // the two cases apart.
            if (number == 0 && trialBalance.Columns.FirstOrDefault(c => c.Abbreviation == abbreviation) != null)
                number = 1;

            abbreviation += (number == 0) ? "" : number.ToString();

            return abbreviation;
        }

        private string GetVarianceDescription(ITrialBalanceEntity trialBalance, VarianceType varianceType)
        {
            switch (varianceType)
            {
                case VarianceType.Dollar:
                case VarianceType.DollarAbsolute:
                    return GetContextVarianceDescription(trialBalance, "$ Variance");
                case VarianceType.Percent:
                case VarianceType.PercentAbsolute:
                    return GetContextVarianceDescription(trialBalance, "% Variance");
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same numbering scheme as the abbreviation, applied to Description. Existing "% Variance"
        /// and "% Variance1" give "% Variance2".
        /// </summary>
        private string GetContextVarianceDescription(ITrialBalanceEntity trialBalance, string description)
        {
            var lastNumber = trialBalance.Columns
                .Where(c => c.Description.StartsWith(description))
                .Select(c =>
                {
                    var segments = c.Description.Split(new[] {description}, StringSplitOptions.RemoveEmptyEntries);
                    if (!segments.Any()) return 0;

                    int id;
                    return int.TryParse(segments[0], out id) ? (int?) id + 1 : null;
                })
                .Where(id => id.HasValue)
                .OrderBy(id => id.Value)
                .LastOrDefault();

            var number = lastNumber.GetValueOrDefault(0);
            if (number == 0 && trialBalance.Columns.FirstOrDefault(c => c.Description == description) != null)
                number = 1;

            description += (number == 0) ? "" : number.ToString();

            return description;
        }

        /// <summary>
        /// Builds a function name followed by the two operand column ids. For example, Dollar with
        /// ids 3 and 5 gives "DDIFF(3,5)". An unknown kind returns an empty string before any ids
        /// are added.
        /// </summary>
        private string GetVarianceFormula(VarianceType varianceType, IViewColumnEntity firstColumn, IViewColumnEntity secondColumn)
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
            builder.AppendFormat("({0},{1})", firstColumn.Column.Id, secondColumn.Column.Id);

            return builder.ToString();
        }
    }
}
