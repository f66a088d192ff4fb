/*
 * Upgrades a stored password to the current ruleset when a login failed solely on ruleset version.
 * It revalidates the submitted password under change-validation rules and, if that is acceptable,
 * force-changes the password to the same value. It returns false as soon as any step rules the
 * upgrade out, otherwise whatever ForceChange reports.
 */
using System;
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    public class PasswordVersionUpgrader : IPasswordVersionUpgrader
    {
        private readonly IPasswordManager _passwordManager;
        private readonly IPasswordRulesetManager _rulesetManager;
        private readonly IPasswordValidator _validator;

        public PasswordVersionUpgrader(
            IPasswordManager passwordManager,
            IPasswordValidator validator,
            IPasswordRulesetManager rulesetManager)
        {
            _passwordManager = passwordManager;
            _validator = validator;
            _rulesetManager = rulesetManager;
        }

        public bool TryToUpgradePasswordIfPassesCurrentRuleset(
            AuthenticationRequest request,
            PasswordValidationResults vr,
            PasswordData passwordData)
        {
            // A success, or any failure beyond the version mismatch, means there is nothing to
            // upgrade here.
            if (!vr.FailedOnlyVersionMismatch)
                return false;

            var upgradedResults = _validator.Validate(new PasswordRulesContext(request.UserId, request.Password, PasswordRuleApplicableWhen.ChangeValidation, passwordData));
            // A historical-reuse failure is tolerated because the password being set again is the
            // user's existing one.
            if (!upgradedResults.SucceededOrFailedOnlyHistoricalReuse)
                return false;

            var expiresAfter = _rulesetManager.GetExpiration();

            if (passwordData != null)
                expiresAfter = passwordData.ExpiresAfter != null && expiresAfter != null ? passwordData.ExpiresAfter : expiresAfter;

            DateTime validLastChangedDate;

            using (var context = Context.Instance)
                validLastChangedDate = context.GetStaffByUserId(request.UserId).LastChangedDate.AddMinutes(1);

            var forceChangePasswordContext = new ForceChangePasswordContext(request.UserId, request.Password, expiresAfter, PasswordMustChangeWhen.Never, validLastChangedDate, _rulesetManager.GetCurrentCaseSensitivity(), ForceChangeReason.RulesetUpgrade);

            return _passwordManager.ForceChange(forceChangePasswordContext).Succeeded;
        }
    }
}
