/*
 * Validates ruleset data and returns a ruleset validation result.
 */
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordRulesetValidator
    {
        PasswordRulesetValidationResult Validate(PasswordRulesetData rulesetData);
    }
}
