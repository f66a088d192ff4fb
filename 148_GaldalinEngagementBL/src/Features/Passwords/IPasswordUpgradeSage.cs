/*
 * Declares a check, by user id, of whether an old-style password should be upgraded.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
    public interface IPasswordUpgradeSage
    {
        PasswordUpgradeResult ShouldUpgradeOldStylePassword(string userId);
    }
}
