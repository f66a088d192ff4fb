/*
 * Checks a functional right request and returns an authorization result.
 */
namespace Galdalin.Engagement.BL.Features.Authorization
{
    public interface IFunctionalSecurityChecker
    {
        AuthorizationResult Do(CheckFunctionalRight checkFunctionalRight);
    }
}
