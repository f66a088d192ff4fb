/*
 * Handles IsStaffAssignedToBinderRequest by running only the binder access check and storing the
 * outcome in the request's Results. The returned RequestResult reports only that handling ran, not
 * whether access was granted.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class IsStaffAssignedToBinderRequestHandler : IRequestHandler<IsStaffAssignedToBinderRequest>, IRequestHandler
    {
        private readonly IAccessSecurityChecker _accessSecurityChecker;

        public IsStaffAssignedToBinderRequestHandler(IAccessSecurityChecker accessSecurityChecker)
        {
            _accessSecurityChecker = accessSecurityChecker;
        }

        public RequestResult Handle(IsStaffAssignedToBinderRequest request)
        {
            if (request == null) throw new ArgumentNullException("request");
            var getFolderRightsCommand = new CheckBinderStaffAccess
            {
                FileRoomId = request.FileRoomId,
                BinderId = request.BinderId,
                StaffId = request.StaffId,
            };

            AuthorizationResult authorizationResult = _accessSecurityChecker.Do(getFolderRightsCommand);
            // Callers must read the access decision from here, because Success is returned
            // whatever the checker decided.
            request.Results.AuthorizationResult = authorizationResult;
            return RequestResult.Success;
        }

        /// <summary>
        /// An object of another type becomes null through the cast, so the typed overload throws
        /// ArgumentNullException for it as well.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null) throw new ArgumentNullException("request");
            return Handle(request as IsStaffAssignedToBinderRequest);
        }
    }
}
