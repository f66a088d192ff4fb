/*
 * Hides a workpaper-reference column in one view of a trial balance. The handler loads the trial
 * balance by binder and workpaper. In the requested view it looks for the view column whose column
 * has the workpaper-reference category, a ReferencedId equal to the request's Id, and the formula
 * for the requested side. If it finds one, it sends a ViewColumnDeleteRequest through the
 * context's request sink.
 */
using System.Linq;

using Galdalin.CommonLibrary.Infrastructure.Requests;

using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
	public class WpRefViewColumnHideRequestHandler :IRequestHandler
	{
        #region Fields

        private readonly IContext _entityContext;

        #endregion

        #region Constructors

        public WpRefViewColumnHideRequestHandler(IContext entityContext)
        {
            this._entityContext = entityContext;
        }

        #endregion

        #region IRequestHandler Members

        public RequestResult Handle(object request)
        {
            // The cast throws InvalidCastException if the request is not a
            // WpRefViewColumnHideRequest.
            return Handle((WpRefViewColumnHideRequest)request);
        }

        #endregion

        #region Implementation

        private RequestResult Handle(WpRefViewColumnHideRequest request)
        {
            var trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);
            if (trialBalance == null) return RequestResult.FailNoChange;

            UpdateContext(trialBalance, request);

            // Success is returned even when no matching view column was found and nothing was
            // deleted.
            return RequestResult.Success;
        }

        private void UpdateContext(ITrialBalanceEntity trialBalance, WpRefViewColumnHideRequest request)
        {
            // The side is encoded in the column's formula: Left gives "1" and right gives "2". The
            // show handler uses the same mapping.
            var formula = request.Left ? "1" : "2";

            // First throws if no view has the given TbviewIntId. A missing column only makes the
            // request a no-op.
            var viewColumn = trialBalance.Tbviews.First(v => v.Id == request.TbviewIntId).ViewColumns.FirstOrDefault(vc =>
                vc.Column.BalanceType.Category == BalanceTypeCategory.WorkpaperReference 
                && vc.Column.ReferencedId == request.Id
                && vc.Column.Formula == formula);

            if (viewColumn == null)return;

            // The delete request names the column by its column Id, not by the view column itself.
            _entityContext.RequestSink.Handle(new ViewColumnDeleteRequest
            {
                BinderGuid = request.BinderGuid,
                WorkpaperGuid = request.WorkpaperGuid,
                TbviewIntId = request.TbviewIntId,
                Id = viewColumn.Column.Id
            });
        }

        #endregion
	}
}
