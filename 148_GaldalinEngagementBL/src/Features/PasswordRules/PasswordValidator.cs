/*
 * Checks a proposed password against the current rule set. Validate asks the injected builder for
 * the rules, runs CheckRules, and folds the collected outcomes into a PasswordValidationResults.
 * CheckRules keeps only enabled rules whose ApplicableWhen flags include the context's value. It
 * runs them in ascending Priority and adds every rule's result, without stopping at the first
 * failure.
 */
using System;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordValidator : IPasswordValidator
    {
        private readonly IPasswordRulesBuilder _rulesBuilder;

        public PasswordValidator(IPasswordRulesBuilder rulesBuilder)
        {
            _rulesBuilder = rulesBuilder;
        }

        public PasswordValidationResults Validate(PasswordRulesContext passwordRulesContext)
        {
            var rules = _rulesBuilder.BuildCurrentPasswordRules();
            var result = CheckRules(rules, passwordRulesContext);
            var results = new PasswordValidationResults();
            results.Apply(result);
            return results;
        }

        public CheckRulesResult CheckRules(IPasswordRules rules, PasswordRulesContext passwordRulesContext)
        {
            if (passwordRulesContext == null) throw new ArgumentNullException("passwordRulesContext");
            var result = new CheckRulesResult();
            // A context of Never yields an empty result, so no rule runs.
            if (passwordRulesContext.ApplicableWhen == PasswordRuleApplicableWhen.Never) return result;
            // HasFlag needs every bit of the context's ApplicableWhen value to be present in the
            // rule's ApplicableWhen.
            var orderedRules = rules.Rules.Where(r =>
                                               r.ApplicableWhen.HasFlag(
                                                   passwordRulesContext.ApplicableWhen))
                                    .Where(r => r.Enabled)
                                    .OrderBy(r => r.Priority);
            foreach (var rule in orderedRules)
            {
                var resultItem = rule.Check(passwordRulesContext);
                result.Add(resultItem);
            }
            return result;
        }
    }
}
