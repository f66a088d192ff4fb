/*
 * Removes a column from a trial-balance view, along with its linked columns. The data step finds
 * the view and view column, then sends a fresh ViewColumnDeleteRequest through the context's
 * request sink for each left or right work-paper reference column. It deletes this view column's
 * record and, for a variance-type column, sends a ColumnDeleteRequest to remove the column itself.
 * The request is then passed to the view entity so the in-memory view matches.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System.Linq;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class ViewColumnDeleteRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        public ViewColumnDeleteRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle((ViewColumnDeleteRequest)request);
        }

        private RequestResult Handle(ViewColumnDeleteRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.NotFound;

            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);
            return RequestResult.Success;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, ViewColumnDeleteRequest request)
        {
            var tbview = trialBalance.Tbviews.FirstOrDefault(v => v.Id == request.TbviewIntId);
            // A missing view or view column ends the data step quietly, and Handle still goes on
            // to UpdateEntity.
            if (tbview == null) return;

            var viewColumn = tbview.ViewColumns.FirstOrDefault(vc => vc.Column.Id == request.Id);
            if (viewColumn == null) return;

            // Each linked reference column is removed by its own delete request before this
            // column's record is deleted.
            if (viewColumn.LeftWpRefViewColumn != null)
                DeleteViewColumn(viewColumn.LeftWpRefViewColumn, request);
            if (viewColumn.RightWpRefViewColumn != null)
                DeleteViewColumn(viewColumn.RightWpRefViewColumn, request);

            // Kept in a local for the variance check and the column delete that follow the record
            // removal.
            var column = viewColumn.Column;
            var dbRequest = new ViewColumnDeleteDataRequest
            {
                ViewColumn = new ViewColumnDataModel()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    TbviewIntId = request.TbviewIntId,
                    ColumnId = request.Id
                }
            };
            _entityContext.TBDataContext.RequestSink.Handle(dbRequest);
            _entityContext.UpdateTimeStamp();

            // Only a column whose balance type category is Variance gets a ColumnDeleteRequest.
            // Other columns are left in place.
            if (column.BalanceType.Category == BalanceTypeCategory.Variance)
                DeleteColumn(column, request);
        }

        private void DeleteViewColumn(IViewColumnEntity column, ViewColumnDeleteRequest request)
        {
            // The new request keeps the original's binder, workpaper and view and swaps in only
            // the linked column's Id.
            var dtoRequest = new ViewColumnDeleteRequest
            {
                BinderGuid = request.BinderGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                TbviewIntId = request.TbviewIntId,
                Id = column.Column.Id
            };
            _entityContext.RequestSink.Handle(dtoRequest);
        }
        private void DeleteColumn(IColumnEntity column, ViewColumnDeleteRequest request)
        {
            var dtoRequest = new ColumnDeleteRequest
            {
                BinderGuid = request.BinderGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                Id = column.Id
            };
            _entityContext.RequestSink.Handle(dtoRequest);
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, ViewColumnDeleteRequest request)
        {
            // Unlike UpdateContext, this uses First, which throws if no view has the given
            // TbviewIntId.
            trialBalance.Tbviews.First(v => v.Id == request.TbviewIntId).Handle(request);
        }
    }
}
