/*
 * Decides whether a staff member may add workpapers to a binder and records the outcome on the
 * request's Results. The authorization query runs first, and only if it passes is the binder
 * loaded and checked for being missing or finalized. The first failing check returns at once, and
 * success is set only when every check passes.
 */
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Data;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class AddWorkpaperGuard : IWorkpaperGuard
    {
        private readonly IAuthorizationQueries _queries;

        public AddWorkpaperGuard(IAuthorizationQueries queries)
        {
            _queries = queries;
        }

        public void Do(CanAddWorkpaperRequest request)
        {
            var authRequest = new IsStaffAuthorizedToAddWorkpapersRequest(request.FileRoomId, request.BinderId, request.StaffId);
            var response = _queries.Do(authRequest);

            // When the staff member is not authorized, the query's response object is added to
            // Results as the outcome, and the binder is never read.
            if (!response.IsAuthorized)
            {
                request.Results.Add(response);
                return;
            }

            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(request.FileRoomId, request.BinderId);

                if (binder == null)
                {
                    request.Results.SetFailure("Binder does not exist");
                    return;
                }

                if (binder.Finalized)
                {
                    request.Results.SetFailure("Binder is finalized");
                    return;
                }

                request.Results.SetSuccess();
            }
        }
    }
}
