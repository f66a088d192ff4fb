/*
 * Handles a CanAddWorkpaperRequest by passing it to the injected workpaper guard, which writes its
 * answer into the request's own Results. The returned RequestResult only reports that handling
 * ran, not whether adding is allowed.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class CanAddWorkpaperRequestHandler : IRequestHandler<CanAddWorkpaperRequest>
    {
        readonly IWorkpaperGuard _guard;

        public CanAddWorkpaperRequestHandler(IWorkpaperGuard guard)
        {
            _guard = guard;
        }

        public RequestResult Handle(CanAddWorkpaperRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            _guard.Do(request);

            return RequestResult.SuccessHandled;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }
            
            // A non-null object of another type becomes null through as, so the typed overload
            // throws ArgumentNullException for it.
            return Handle(request as CanAddWorkpaperRequest);
        }
    }
}
