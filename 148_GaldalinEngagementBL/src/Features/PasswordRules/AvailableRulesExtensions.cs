/*
 * Chainable LINQ filters and ordering over available password rules, as in
 * AvailableRules().Strong(). Strong and Weak test flags with HasFlag, so a rule marked for both
 * ruleset types passes either filter. Authentication and ChangeValidation compare ApplicableWhen
 * for exact equality, so a combined value matches neither. Each method is deferred and runs only
 * when the result is enumerated.
 */
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public static class AvailableRulesExtensions
    {
        public static IEnumerable<AvailablePasswordRule> Strong(this IEnumerable<AvailablePasswordRule> rules)
        {
            return rules.Where(ar => ar.ForRulesetType.HasFlag(PasswordRulesetType.Strong));
        }

        public static IEnumerable<AvailablePasswordRule> Weak(this IEnumerable<AvailablePasswordRule> rules)
        {
            return rules.Where(ar => ar.ForRulesetType.HasFlag(PasswordRulesetType.Weak)); 
        }

        public static IEnumerable<AvailablePasswordRule> NonUserEditable(this IEnumerable<AvailablePasswordRule> rules)
        {
            return rules.Where(ar => ar.ConfigurableLocation==PasswordConfigurationLocation.None);
        }

        public static IEnumerable<AvailablePasswordRule> Authentication(this IEnumerable<AvailablePasswordRule> rules)
        {
            return rules.Where(ar => ar.ApplicableWhen == PasswordRuleApplicableWhen.Authentication);
        }

        public static IEnumerable<AvailablePasswordRule> ChangeValidation(this IEnumerable<AvailablePasswordRule> rules)
        {
            return rules.Where(ar => ar.ApplicableWhen == PasswordRuleApplicableWhen.ChangeValidation);

        }

        public static IOrderedEnumerable<AvailablePasswordRule> OrderByPriority(this IEnumerable<AvailablePasswordRule> rules)
        {
            // OrderBy is stable, so the lowest Priority comes first and rules that share a
            // Priority keep their input order.
            return rules.OrderBy(ar => ar.Priority);
        }

        public static IEnumerable<AvailablePasswordRule> WithNoMatchers(this IEnumerable<AvailablePasswordRule> rules)
        {
            // Drops both matcher rules by Id and keeps every other rule.
            return rules.Where(r => (r.Id != PasswordRuleKeys.CaseSensitiveMatch) &&
                (r.Id != PasswordRuleKeys.CaseInsensitiveMatch));
        }
    }
}
