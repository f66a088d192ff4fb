/*
 * Breaks the QuickLink and DynaLink connections of a trial balance's workpaper. After confirming
 * that the trial balance is loaded in the context, the handler clears both link flags through
 * AutoAppProxy. It then passes the request to the trial-balance entity so that the in-memory model
 * follows the stored state.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    public class QuikLinkDynaLinkBreakRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public QuikLinkDynaLinkBreakRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle((QuikLinkDynaLinkBreakRequest)request);
        }

        private RequestResult Handle(QuikLinkDynaLinkBreakRequest request)
        {
            // If no trial balance is loaded, nothing is written and Failure is returned.
            ITrialBalanceEntity trialBalance = _entityContext.GetTrialBalance(request.BinderGuid, request.WorkpaperGuid);

            if (trialBalance == null)
            {
                return RequestResult.Failure;
            }

            UpdateDatabase(request);
            UpdateContext(request, trialBalance);

            return RequestResult.Success;
        }

        /// <summary>
        /// Both flags are set to false, with DynaLink cleared before QuickLink.
        /// </summary>
        private void UpdateDatabase(QuikLinkDynaLinkBreakRequest request)
        {
            AutoAppProxy.SetDynaLinkStatus(request.BinderGuid, request.WorkpaperGuid, false);
            AutoAppProxy.SetQuickLinkStatus(request.BinderGuid, request.WorkpaperGuid, false);
        }

        private void UpdateContext(QuikLinkDynaLinkBreakRequest request, ITrialBalanceEntity trialBalance)
        {
            trialBalance.Handle(request);
        }
    }
}
