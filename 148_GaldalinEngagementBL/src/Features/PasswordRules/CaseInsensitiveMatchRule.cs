/*
 * Passes when the matcher finds a case-insensitive hash match between the proposed password and
 * the current password data, and otherwise fails with CombinationFailed. The constructor accepts
 * only rule data keyed CaseInsensitiveMatch and copies its settings into the base class, so
 * Enabled and ApplicableWhen come from that data.
 */
using System;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class CaseInsensitiveMatchRule : PasswordRule
    {
        private readonly IPasswordMatcher _matcher;

        public CaseInsensitiveMatchRule(PasswordRuleData ruleData, IPasswordMatcher matcher)
        {
            _matcher = matcher;

            if (ruleData == null)
            {
                throw new ArgumentNullException(nameof(ruleData));
            }

            if (ruleData.Id != PasswordRuleKeys.CaseInsensitiveMatch)
            {
                throw new ArgumentNullException(nameof(ruleData), "Id is not CaseInsensitiveMatch");
            }

            Copy(ruleData);
        }

        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            try
            {
                if (_matcher.CaseInsensitiveHashesMatch(passwordRulesContext.ProposedPassword, passwordRulesContext.CurrentPasswordData))
                {
                    return PasswordRuleCheckResult.Pass(Id);
                }

                return PasswordRuleCheckResult.Fail(Id, PasswordRuleFailReason.CombinationFailed);
            }
            catch (Exception e)
            {
                // Matcher exceptions become a failing result that carries the exception, so the
                // caller gets a result instead of an exception.
                return  PasswordRuleCheckResult.Fail(Id, e);
            }

        }
    }
}
