/*
 * Builds rules either from the current settings or from given ruleset data.
 */
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordRulesBuilder
    {
        IPasswordRules BuildCurrentPasswordRules();
        IPasswordRules BuildPasswordRules(PasswordRulesetData passwordRulesetData);
    }
}
