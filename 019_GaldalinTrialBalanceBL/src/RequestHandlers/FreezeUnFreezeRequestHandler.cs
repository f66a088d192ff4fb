/*
 * Freezes or unfreezes a workpaper. After confirming that the binder and the workpaper exist in
 * the context, it sends the change through AutoAppProxy and then lets the workpaper entity apply
 * the same request. The proxy's outcome is recorded in request.Result.Success, separately from the
 * returned RequestResult, which is Successful whenever both lookups succeed.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.RequestHandlers
{
    [Log(AttributeExclude = true)]
    public class FreezeUnFreezeRequestHandler : IRequestHandler
    {
        private readonly IContext _entityContext;

        public FreezeUnFreezeRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            return Handle(request as FreezeUnFreezeRequest);
        }

        public RequestResult Handle(FreezeUnFreezeRequest request)
        {
            // Result is created before the lookups, so a caller sees a non-null Result even when
            // the binder or workpaper is missing; Success then keeps its default value.
            request.Result = new FreezeUnFreezeRequest.RequestResult();
            IBinderEntity binder = _entityContext.GetBinder(request.BinderGuid);
            if (binder == null)
                return RequestResult.Unsuccessful;

            IWorkpaperEntity workpaper = binder.GetWorkpaper(request.WorkpaperGuid);
            if (workpaper == null)
                return RequestResult.Unsuccessful;

            // Database first, then entity; the entity update runs whatever value the proxy
            // returned.
            UpdateDatabase(request);
            UpdateContext(request, workpaper);

            return RequestResult.Successful;
        }

        private void UpdateDatabase(FreezeUnFreezeRequest request)
        {
            request.Result.Success = AutoAppProxy.SetFreezeUnfreezeWorkpaper(request.BinderGuid, request.WorkpaperGuid, request.Freeze);
        }

        private void UpdateContext(FreezeUnFreezeRequest request, IWorkpaperEntity workpaper)
        {
            workpaper.Handle(request);
        }
    }
}
