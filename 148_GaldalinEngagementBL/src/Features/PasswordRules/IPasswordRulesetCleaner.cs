/*
 * Fixes up the password rules data passed in and returns nothing.
 */
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordRulesetCleaner
    {
        void FixupRulesData(PasswordRulesData rulesData);
    }
}
