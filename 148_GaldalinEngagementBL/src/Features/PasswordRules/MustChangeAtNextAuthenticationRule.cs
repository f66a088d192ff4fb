/*
 * A password rule whose check returns only passing results. It looks up the user's current
 * password data through the password manager, and when that data says the password must change at
 * next authentication, it passes with a must-change requirement instead of a plain pass.
 */
using System;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class MustChangeAtNextAuthenticationRule : PasswordRule
    {
        private readonly IPasswordManager _passwordManager;

        public MustChangeAtNextAuthenticationRule(PasswordRuleData ruleData, IPasswordManager passwordManager)
        {
            if (ruleData == null)
            {
                throw new ArgumentNullException(nameof(ruleData));
            }

            if (ruleData.Id != PasswordRuleKeys.MustChangeAtNextAuthentication)
            {
                throw new ArgumentNullException(nameof(ruleData), "Id is not MustChangeAtNextAuthentication");
            }

            Copy(ruleData);

            _passwordManager = passwordManager;
        }

        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            // Password data is fetched by user id here rather than read from the context's
            // CurrentPasswordData. An exception from this lookup is turned into a failure by the
            // base Check.
            var passwordData = _passwordManager.GetCurrentPasswordDataFor(passwordRulesContext.UserId);

            if (passwordData.MustChangeWhen == PasswordMustChangeWhen.AtNextAuthentication)
            {
                return PasswordRuleCheckResult.PassRequireChangeMustChange(Id);
            }

            return PasswordRuleCheckResult.Pass(Id);

        }
    }
}
