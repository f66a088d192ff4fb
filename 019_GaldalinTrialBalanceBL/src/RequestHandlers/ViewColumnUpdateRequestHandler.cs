/*
 * Changes the position of a column within a trial-balance view. It finds the trial balance and
 * writes a ViewColumnDataModel carrying the new Sequence through the data context's request sink.
 * It then updates the timestamp and passes the request to the matching view column entity. No
 * validation step runs before the write.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.RequestHandlers;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Requests;
using System.Linq;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    internal class ViewColumnUpdateRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;
        public ViewColumnUpdateRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// The cast throws InvalidCastException for any other request type.
        /// </summary>
        public RequestResult Handle(object request)
        {
            return Handle((ViewColumnUpdateRequest)request);
        }

        private RequestResult Handle(ViewColumnUpdateRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null)
                return RequestResult.NotFound;

            UpdateContext(trialBalance, request);
            UpdateEntity(trialBalance, request);
            return RequestResult.Success;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, ViewColumnUpdateRequest request)
        {
            // TrialBalanceIntId comes from the loaded trial balance rather than the request. The
            // other values are copied from the request.
            var dbRequest = new ViewColumnUpdateDataRequest
            {
                ViewColumn = new ViewColumnDataModel()
                {
                    TrialBalanceIntId = trialBalance.DataModel.TrialBalanceIntId,
                    TbviewIntId = request.TbviewIntId,
                    ColumnId = request.Id,
                    Sequence = request.Sequence
                }
            };
            _entityContext.TBDataContext.RequestSink.Handle(dbRequest);
            _entityContext.UpdateTimeStamp();
        }

        private void UpdateEntity(ITrialBalanceEntity trialBalance, ViewColumnUpdateRequest request)
        {
            // Because of FirstOrDefault and the null-conditional call, a missing view or column
            // leaves the entity unchanged without error, even though the data write above has
            // already been sent.
            var tbview = trialBalance.Tbviews.FirstOrDefault(v => v.Id == request.TbviewIntId);
            if (tbview == null) return;

            var viewColumn = tbview.ViewColumns.FirstOrDefault(vc => vc.Column.Id == request.Id);
            viewColumn?.Handle(request);
        }
    }
}
