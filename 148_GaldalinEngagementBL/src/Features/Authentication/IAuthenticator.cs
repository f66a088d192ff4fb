/*
 * Turns an authentication request into an authentication result.
 */
namespace Galdalin.Engagement.BL.Features.Authentication
{
    public interface IAuthenticator
    {
        AuthenticationResult Authenticate(AuthenticationRequest request);
    }
}
