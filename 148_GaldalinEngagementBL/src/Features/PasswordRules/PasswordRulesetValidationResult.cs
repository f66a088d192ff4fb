/*
 * Carries the outcome of a ruleset validation: Pass gives success with no message, and Fail gives
 * failure with its message; both properties can be set only inside the class.
 */
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRulesetValidationResult
    {
        public bool Succeeded { get; private set; }
        public string Message { get; private set; }

        public static PasswordRulesetValidationResult Pass()
        {
            return new PasswordRulesetValidationResult {Succeeded = true};
        }

        public static PasswordRulesetValidationResult Fail(string message)
        {
            return new PasswordRulesetValidationResult {Succeeded = false, Message = message};
        }
    }
}
