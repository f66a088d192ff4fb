/*
 * Overloaded authorization checks: may the staff member add workpapers, and is the staff member
 * assigned to a binder.
 */
namespace Galdalin.Engagement.BL.Features.Authorization
{
    public interface IAuthorizationQueries
    {
        AuthorizationResult Do(IsStaffAuthorizedToAddWorkpapersRequest isStaffAuthorizedToAddWorkpapersRequest);
        AuthorizationResult Do(IsStaffAssignedToBinderRequest request);
    }
}
