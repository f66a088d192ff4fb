/*
 * Checks a binder staff access request and returns an authorization result.
 */
namespace Galdalin.Engagement.BL.Features.Authorization
{
    public interface IAccessSecurityChecker
    {
        AuthorizationResult Do(CheckBinderStaffAccess checkBinderStaffAccess);
    }
}
