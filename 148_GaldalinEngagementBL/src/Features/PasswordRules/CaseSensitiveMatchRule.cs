/*
 * Checks the proposed password against the current password data with an exact-case hash
 * comparison. When that fails, it uses a case-insensitive comparison to decide whether to pass or
 * how to fail. The constructor accepts only rule data keyed CaseSensitiveMatch and copies its
 * settings into the base class.
 */
using System;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class CaseSensitiveMatchRule : PasswordRule
    {
        private readonly IPasswordMatcher _matcher;

        public CaseSensitiveMatchRule(PasswordRuleData ruleData, IPasswordMatcher matcher)
        {
            _matcher = matcher;

            if (ruleData == null)
            {
                throw new ArgumentNullException(nameof(ruleData));
            }

            if (ruleData.Id != PasswordRuleKeys.CaseSensitiveMatch)
            {
                throw new ArgumentNullException(nameof(ruleData), "Id is not CaseSensitiveMatch");
            }

            Copy(ruleData);
        }

        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            try
            {
                if (_matcher.HashesMatch(passwordRulesContext.ProposedPassword, passwordRulesContext.CurrentPasswordData))
                {
                    return PasswordRuleCheckResult.Pass(Id);
                }

                // This is computed only after the exact match has failed, and what it means
                // depends on the previous storage style checked below.
                bool caseInsensitiveMatch = _matcher.CaseInsensitiveHashesMatch(passwordRulesContext.ProposedPassword, passwordRulesContext.CurrentPasswordData);

                // For the PwdField storage style, a case-insensitive match counts as a pass, so
                // such passwords are accepted whatever their letter case.
                if (passwordRulesContext.CurrentPasswordData.PreviousStorageStyle == PasswordStorageStyle.PwdField)
                {
                    if (caseInsensitiveMatch)
                    {
                        return PasswordRuleCheckResult.Pass(Id);
                    }

                    return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.CombinationFailed);
                }

                // For other storage styles, a match that differs only in case fails with
                // CaseSensitiveFailureOnly rather than CombinationFailed. For example, stored
                // "Secret1" and entered "secret1" gives that reason, which lets callers tell a
                // wrong-case entry from a wrong password.
                if (caseInsensitiveMatch)
                {
                    return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.CaseSensitiveFailureOnly);
                }

                return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.CombinationFailed);
            }
            catch (Exception e)
            {
                return PasswordRuleCheckResult.Fail(Id, e);
            }
        }
    }
}
