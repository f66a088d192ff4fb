/*
 * Answers two staff authorization questions for a binder. Each answer builds check commands from
 * the request's file room, binder and staff ids and passes them to the injected access and
 * functional checkers. Adding workpapers needs both checks to pass, and their results are merged
 * with AuthorizationResult.And. Binder assignment needs only the access check. An exception from
 * building or running a check is returned as a general-failure result instead of being thrown.
 */
using System;
using Galdalin.Engagement.BL.Features.Binder.Workpaper;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    [LogTraceFailures]
    public class AuthorizationQueries : IAuthorizationQueries
    {
        private readonly IAccessSecurityChecker _accessSecurityChecker;
        private readonly IFunctionalSecurityChecker _functionalSecurityChecker;

        public AuthorizationQueries(IFunctionalSecurityChecker functionalSecurityChecker, IAccessSecurityChecker accessSecurityChecker)
        {
            _functionalSecurityChecker = functionalSecurityChecker;
            _accessSecurityChecker = accessSecurityChecker;
        }

        /// <summary>
        /// The access check runs first, then the functional check for the StaffClassCreate right in
        /// the WP category. The functional check still runs when access is denied, because both
        /// results are needed for the merge.
        /// </summary>
        public AuthorizationResult Do(IsStaffAuthorizedToAddWorkpapersRequest isStaffAuthorizedToAddWorkpapersRequest)
        {
            try
            {
                var getFolderRightsCommand = new CheckBinderStaffAccess
                {
                    FileRoomId = isStaffAuthorizedToAddWorkpapersRequest.FileRoomId,
                    BinderId = isStaffAuthorizedToAddWorkpapersRequest.BinderId,
                    StaffId = isStaffAuthorizedToAddWorkpapersRequest.StaffId,
                };

                AuthorizationResult accessSecurityResult = _accessSecurityChecker.Do(getFolderRightsCommand);

                CheckFunctionalRight checkFunctionalRightCommand = new CheckFunctionalRight(
                    fileRoomId: isStaffAuthorizedToAddWorkpapersRequest.FileRoomId,
                    binderId: isStaffAuthorizedToAddWorkpapersRequest.BinderId,
                    staffId: isStaffAuthorizedToAddWorkpapersRequest.StaffId,
                    category: FunctionalRightCategory.WP,
                    right: FunctionalRights.StaffClassCreate);

                AuthorizationResult functionalSecurityResult = _functionalSecurityChecker.Do(checkFunctionalRightCommand);

                // The merged result is authorized only when both checks are. Their messages and
                // exception texts are joined with a space between them.
                return accessSecurityResult.And(functionalSecurityResult);
            }
            catch (Exception ex)
            {
                return AuthorizationResult.CreateFailed(ex);
            }
            
        }

        /// <summary>
        /// Runs the same access check as above, without the functional right, and returns its
        /// result unchanged.
        /// </summary>
        public AuthorizationResult Do(IsStaffAssignedToBinderRequest request )
        {
            try
            {
                var getFolderRightsCommand = new CheckBinderStaffAccess
                {
                    FileRoomId = request.FileRoomId,
                    BinderId = request.BinderId,
                    StaffId = request.StaffId,
                };

                AuthorizationResult accessSecurityResult = _accessSecurityChecker.Do(getFolderRightsCommand);
                return accessSecurityResult;
            }
            catch( Exception ex )
            {
                return AuthorizationResult.CreateFailed( ex );
            }

        }
        
    }
}
