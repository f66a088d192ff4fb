/*
 * A collection of password rules, with lookups by key, by configuration location, and for the
 * enabled rules used in change validation.
 */
using System.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordRules
    {
        IEnumerable<IPasswordRule> Rules { get; }
        bool RulesetIsStrong { get; }
        void Add(IPasswordRule rule);

        /// <summary>
        /// The generic lookups return the rule typed as the caller's T.
        /// </summary>
        T GetRule<T>(PasswordRuleKeys id) where T : IPasswordRule;
        
        IEnumerable<IPasswordRule> GetRulesThatAreConfigurableIn(PasswordConfigurationLocation location);
        T GetRuleConfigurableIn<T>(PasswordRuleKeys id, PasswordConfigurationLocation location) where T : IPasswordRule;
        IEnumerable<IPasswordRule> GetEnabledChangeValidationRules();
    }
}
