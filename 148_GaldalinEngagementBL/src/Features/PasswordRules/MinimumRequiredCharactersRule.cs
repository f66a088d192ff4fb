/*
 * Passes a proposed password only if its length reaches a configured count, read from the rule
 * data's Length parameter and clamped into the range 1 to 128. The constructor copies the shared
 * rule data and then sets the count, so NumberOfCharacters is fixed before any check runs.
 * CheckImpl compares lengths and turns any thrown exception into a failed result instead of
 * letting it escape.
 */
using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class MinimumRequiredCharactersRule : PasswordRule
    {
        public const int Minimum = 1;
        public const int Default = 13;
        public const int Maximum = 128;

        public MinimumRequiredCharactersRule(PasswordRuleData ruleData)
        {
            if (ruleData == null) throw new ArgumentNullException("ruleData");
            if (ruleData.Id != PasswordRuleKeys.MinimumCharactersRequired)
            {
                throw new ArgumentNullException("ruleData", "Id is not MinimumCharactersRequired");
            }
            Copy(ruleData);
            SetupParameter(ruleData);
        }

        public int NumberOfCharacters { get; private set; }

        private void SetupParameter(PasswordRuleData ruleData)
        {
            var minimum =
                ruleData.GetParameterIntValue(PropertyNames.Length, Minimum);
            // Clamping example: a stored 0 becomes 1, 500 becomes 128, and 20 stays 20.
            minimum = Math.Max(minimum, Minimum);
            minimum = Math.Min(minimum, Maximum);
            NumberOfCharacters = minimum;
        }

        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            try
            {
                // Length counts UTF-16 chars, so a password of exactly NumberOfCharacters passes.
                return passwordRulesContext.ProposedPassword.Length >= NumberOfCharacters
                    ? PasswordRuleCheckResult.Pass(Id)
                    : PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.Validation);
            }
            catch (Exception e)
            {
                return PasswordRuleCheckResult.Fail(Id, e);
            }
        }

        public class PropertyNames
        {
            public const string Length = "Length";
        }
    }
}
