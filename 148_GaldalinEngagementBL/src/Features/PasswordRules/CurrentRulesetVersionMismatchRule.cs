using System;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// Check that a user's password does not require upgrading in line with the 
    /// current version of the password ruleset.
    /// </summary>
    public class CurrentRulesetVersionMismatchRule : PasswordRule
    {
        /// <summary>
        /// The user's stored ruleset version and the current ruleset version come from these two
        /// separate collaborators.
        /// </summary>
        private readonly IPasswordManager _passwordManager;
        private readonly IPasswordRulesetManager _rulesetManager;

        /// <summary>
        /// Create a new CurrentRulesetVersionMismatchRule object.
        /// </summary>
        /// <param name="ruleData">Properties to copy into the new <see cref="PasswordRule"/></param>
        /// <param name="passwordManager">A <see cref="IPasswordManager"/></param>
        /// <param name="rulesetManager">A <see cref="IPasswordRulesetManager"/></param>
        public CurrentRulesetVersionMismatchRule(PasswordRuleData ruleData, IPasswordManager passwordManager, IPasswordRulesetManager rulesetManager)
        {
            // These are assigned before ruleData is checked, so they are set even when the
            // constructor throws.
            _passwordManager = passwordManager;
            _rulesetManager = rulesetManager;

            if (ruleData == null) throw new ArgumentNullException("ruleData");
            // Unlike the other rules, there is no parameter to read. Only the shared rule
            // properties are copied.
            if (ruleData.Id != PasswordRuleKeys.RulesetVersionMismatch)
                throw new ArgumentOutOfRangeException("ruleData", "Id is not RulesetVersionMismatch");

            // There is no try/catch in CheckImpl, so exceptions from either manager propagate to
            // the caller instead of becoming a Fail result.
            Copy(ruleData);
        }


        /// <summary>
        /// Check that the version of the password ruleset is current.<para/>
        /// A current version means a password corresponds to the current ruleset version.<para/>
        /// If the ruleset version mismatches (i.e. password version is less than ruleset),
        /// then the status <see cref="PasswordRuleCheckStatus.PassRequireChangeNewRuleset"/> returned.
        /// </summary>
        /// <param name="passwordRulesContext">A password rules context</param>
        /// <returns>A <see cref="PasswordRuleCheckResult"/>.</returns>
        public override PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext)
        {
            // The current version of the password ruleset.
            int currentRulesetVersion;

            // get the latest password data for the user
            PasswordData passwordData = _passwordManager.GetCurrentPasswordDataFor(passwordRulesContext.UserId);

            // get the current ruleset version
            currentRulesetVersion = _rulesetManager.GetCurrentRulesetVersion();

            // if the ruleset version of the password does not match the current version
            // of the ruleset, the password should be upgraded.
            if (passwordData.RuleSetVersion < currentRulesetVersion)
            {
                // password should be upgraded
                return PasswordRuleCheckResult.PassRequireChangeNewRuleset(Id);
            }

            // password is not required to upgrade
            return PasswordRuleCheckResult.Pass(Id);
        }
    }
}
