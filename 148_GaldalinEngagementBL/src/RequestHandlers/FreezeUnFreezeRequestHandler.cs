/*
 * Handles a request to freeze or unfreeze one workpaper. It finds the binder and then the
 * workpaper in the entity context, records the change through AutoAppProxy, and finally passes the
 * same request to the workpaper entity to update its in-memory state. The Result object is created
 * before either lookup, so a caller can read it even when the handler fails.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Infrastructure;

namespace Galdalin.Engagement.BL.RequestHandlers
{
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
            request.Result = new FreezeUnFreezeRequest.RequestResult();
           
            var binder = _entityContext.GetBinder(request.FileRoomGuid, request.BinderGuid);
            // A missing binder or workpaper returns Failure before the database is touched, which
            // leaves Result.Success at its default of false.
            if (binder == null) return RequestResult.Failure;

            var workpaper = binder.GetWorkpaper(request.WorkpaperGuid);
            if (workpaper == null) return RequestResult.Failure;

            // Result.Success holds only what the database call returned; the context update that
            // follows runs whatever that value was.
            UpdateDatabase(request);
            
            UpdateContext(request, workpaper);

            return RequestResult.Success;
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
