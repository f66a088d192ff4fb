/*
 * Base class for password rules. Concrete rules fill the shared settings through Copy, and callers
 * invoke Check, which runs the rule-specific CheckImpl only when the rule is enabled and
 * applicable to the context. Disabled or inapplicable rules pass with a distinguishing result, and
 * an exception from CheckImpl becomes a failing result.
 */
using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public abstract class PasswordRule : IPasswordRule
    {
        public PasswordRulesetType ForRulesetType { get; protected set; }

        public bool Enabled { get; protected set; }

        public PasswordRuleKeys Id { get; protected set; }

        public PasswordRuleApplicableWhen ApplicableWhen { get; protected set; }

        public PasswordConfigurationLocation ConfigurationLocation { get; protected set; }

        public int Priority { get; protected set; }

        public abstract PasswordRuleCheckResult CheckImpl(PasswordRulesContext passwordRulesContext);

        public PasswordRuleCheckResult Check(PasswordRulesContext passwordRulesContext)
        {
            if (Enabled == false)
            {
                return PasswordRuleCheckResult.PassNotEnabled(Id);
            }

            // ApplicableWhen is a set of flags, and the rule applies only if it contains every
            // flag in the context's value. For example, rule A|B with context A applies, while
            // rule A with context A|B passes as not applicable.
            if ((ApplicableWhen & passwordRulesContext.ApplicableWhen ) != passwordRulesContext.ApplicableWhen)
            {
                return PasswordRuleCheckResult.PassNotApplicable(Id);
            }

            try
            {
                return CheckImpl(passwordRulesContext);
            }
            catch (Exception e)
            {
                return PasswordRuleCheckResult.Fail(Id, e);
            }
        }

        /// <summary>
        /// Subclasses call this in their constructors. Without it, properties keep their defaults,
        /// Enabled stays false, and Check always returns PassNotEnabled.
        /// </summary>
        protected void Copy(PasswordRuleData ruleData)
        {
            Id = ruleData.Id;
            Enabled = ruleData.Enabled;
            ApplicableWhen = ruleData.ApplicableWhen;
            ConfigurationLocation = ruleData.ConfigurationLocation;
            Priority = ruleData.Priority;
            ForRulesetType = ruleData.ForRulesetType;
        }
    }
}
