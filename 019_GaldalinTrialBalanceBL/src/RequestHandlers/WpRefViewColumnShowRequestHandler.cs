/*
 * Makes a workpaper-reference column visible in one view of a trial balance, creating whatever is
 * missing. First it finds the trial balance's column for the referenced Id and side, using formula
 * "1" for Left and "2" otherwise. If none exists, it adds one through a ColumnAddRequest. Then it
 * adds that column to the requested view through a ViewColumnAddRequest, unless the view already
 * shows it. Both additions go through the context's request sink, and the column step must come
 * first because the view column refers to its Id.
 */
using System.Linq;

using Galdalin.CommonLibrary.Infrastructure.Requests;

using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class WpRefViewColumnShowRequestHandler : IRequestHandler
	{
        #region Fields

        private readonly IContext _entityContext;

        #endregion

        #region Constructors

        public WpRefViewColumnShowRequestHandler(IContext entityContext)
        {
            this._entityContext = entityContext;
        }

        #endregion

        #region IRequestHandler Members

        public RequestResult Handle(object request)
        {
            // The cast throws InvalidCastException if the request is not a
            // WpRefViewColumnShowRequest.
            return Handle((WpRefViewColumnShowRequest)request);
        }

        #endregion

        #region Implementation

        private RequestResult Handle(WpRefViewColumnShowRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null) return RequestResult.FailNoChange;

            UpdateContext(trialBalance, request);

            return RequestResult.Success;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, WpRefViewColumnShowRequest request)
        {
            // The column is resolved or created first, because the view-column step needs its Id.
            var wpRefColumn = UpdateContext_Column(trialBalance, request);
            UpdateContext_ViewColumn(trialBalance, wpRefColumn, request);
        }

        private IColumnEntity UpdateContext_Column(ITrialBalanceEntity trialBalance, WpRefViewColumnShowRequest request)
        {
            var formula = request.Left ? "1" : "2";

            var wpRefColumn = trialBalance.Columns.FirstOrDefault(c =>
                c.BalanceType.Category == BalanceTypeCategory.WorkpaperReference
                && c.ReferencedId == request.Id
                && c.Formula == formula);

            // An existing column with the same reference and side is reused, so showing the column
            // again does not add a duplicate.
            if (wpRefColumn == null)
            {
                var columnAddRequest = new ColumnAddRequest
                {
                    BinderGuid = trialBalance.BinderGuid,
                    WorkpaperGuid = trialBalance.WorkpaperGuid,
                    ReferencedId = request.Id,
                    BalanceTypeId = trialBalance.BalanceTypes.First(bt => bt.Category == BalanceTypeCategory.WorkpaperReference).BalanceTypeIntId,
                    PriorPeriodNumber = null,
                    Abbreviation = "WPRef",
                    Description = "Workpaper Reference",
                    Formula = formula
                };
                _entityContext.RequestSink.Handle(columnAddRequest);

                // The new column's Id is read back from the request after the sink has handled it,
                // and that Id is used to find the column in Columns. First throws if no column
                // matches.
                wpRefColumn = trialBalance.Columns.First(c => c.Id == columnAddRequest.Id);
            }

            return wpRefColumn;
        }

        private void UpdateContext_ViewColumn(ITrialBalanceEntity trialBalance, IColumnEntity wpRefColumn, WpRefViewColumnShowRequest request)
        {
            // The view is found with First, so a missing TbviewIntId throws. The view column is
            // matched only by the column's Id.
            var viewColumn = trialBalance.Tbviews.First(v => v.Id == request.TbviewIntId).ViewColumns.FirstOrDefault(vc =>
                vc.Column.Id == wpRefColumn.Id);

            // If the view already shows the column, nothing changes and the request's Sequence is
            // ignored.
            if (viewColumn == null)
            {
                _entityContext.RequestSink.Handle(new ViewColumnAddRequest
                {
                    BinderGuid = trialBalance.BinderGuid,
                    WorkpaperGuid = trialBalance.WorkpaperGuid,
                    TbviewIntId = request.TbviewIntId,
                    Id = wpRefColumn.Id,
                    Sequence = request.Sequence
                });
            }
        }

        #endregion
    }
}
