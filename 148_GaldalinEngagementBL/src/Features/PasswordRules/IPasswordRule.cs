namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// One password rule.
    /// </summary>
    public interface IPasswordRule
    {
        PasswordRuleKeys Id { get; }
        /// <summary>
        /// Rules that are not enabled are not meant to apply.
        /// </summary>
        bool Enabled { get; }
        /// <summary>
        /// Flags saying at which stages the rule applies.
        /// </summary>
        PasswordRuleApplicableWhen ApplicableWhen { get; }
        PasswordConfigurationLocation ConfigurationLocation { get; }
        /// <summary>
        /// Sets the order the rule is checked in.
        /// </summary>
        int Priority { get; }

        /// <summary>
        /// Performs a rule check
        /// </summary>
        /// <exception cref="Galdalin.Engagement.BL.Features.PasswordRules.PasswordRuleCheckException">A non successfully passing check occurred.</exception>
        PasswordRuleCheckResult Check(PasswordRulesContext passwordRulesContext);
    }
}
