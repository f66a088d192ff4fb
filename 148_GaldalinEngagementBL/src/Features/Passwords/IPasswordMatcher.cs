/*
 * Declares comparing a plain password with stored PasswordData, either exactly or ignoring letter
 * case.
 */
using Galdalin.Engagement.Services;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IPasswordMatcher
    {
        bool HashesMatch(string password, PasswordData passwordData);
        bool CaseInsensitiveHashesMatch(string password, PasswordData passwordData);
    }
}
