/*
 * Declares the password manager: changing or force-changing a password, each returning a
 * PasswordChangeResult, and looking up current PasswordData by login.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IPasswordManager
    {
        PasswordChangeResult Change(CreatePasswordContext createContext);
        PasswordData GetCurrentPasswordDataFor(string login);
        PasswordChangeResult ForceChange(ForceChangePasswordContext forceContext);
    }
}
