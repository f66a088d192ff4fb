/*
 * Validates a password against a rules context and returns validation results.
 */
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordValidator
    {
        PasswordValidationResults Validate(PasswordRulesContext passwordRulesContext);
    }
}
