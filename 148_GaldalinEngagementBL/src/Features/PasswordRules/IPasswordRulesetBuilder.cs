namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// Supplies methods that build new password rule data (entities) that can then be persisted.
    /// </summary>
    public interface IPasswordRulesetBuilder
    {
        /// <summary>
        /// Default strong ruleset.
        /// </summary>
        PasswordRulesetData GetDefaultStrongRuleset();
        /// <summary>
        /// Weak rulesets come in initial and subsequent forms.
        /// </summary>
        PasswordRulesetData GetDefaultInitialWeakRuleset();
        PasswordRulesetData GetDefaultSubsequentWeakRuleset();

        /// <summary>
        /// Build a PasswordRulesetData for manual insertion for when the table is
        /// unexpectedly empty.
        /// </summary>
        PasswordRulesetData CreateInitialPasswordRulesData();

        /// <summary>
        /// Single rule data entries used when assembling rulesets.
        /// </summary>
        PasswordRuleData GetCaseSensitiveMatcherRuleData();
        PasswordRuleData GetRulesetMismatchRuleData();
        PasswordRuleData GetRulesetChangeAtNextAuthenticationRuleData();
    }
}
