/*
 * Checks that a password ruleset is consistent and returns at the first problem found. It requires
 * a ruleset type. It requires exactly one of the case-sensitive and case-insensitive matcher rules
 * to be enabled. It rejects upper or lower character requirements alongside the case-insensitive
 * matcher. It requires every non-user-editable, non-matcher rule configured for the ruleset's type
 * to be present. Any exception is traced and returned as a failure carrying its message.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRulesetValidator : IPasswordRulesetValidator
    {
        private readonly IPasswordRulesConfiguration _configuration;

        public PasswordRulesetValidator(IPasswordRulesConfiguration configuration)
        {
            _configuration = configuration;
        }


        public PasswordRulesetValidationResult Validate(PasswordRulesetData rulesetData)
        {
            try
            {
                PasswordRulesetValidationResult result;

                result = ValidateRulesetType(rulesetData);

                if (!result.Succeeded)
                {
                    return result;
                }

                var caseSensitive = rulesetData.GetRule(PasswordRuleKeys.CaseSensitiveMatch);
                var caseInsensitive = rulesetData.GetRule(PasswordRuleKeys.CaseInsensitiveMatch);

                // A rule that is absent from the ruleset counts as disabled, because a null
                // Enabled compared with true is false.
                var caseSensitiveEnabled = caseSensitive?.Enabled == true;
                var caseInsensitiveEnabled = caseInsensitive?.Enabled == true;

                var bothMatchersEnabled = caseSensitiveEnabled && caseInsensitiveEnabled;

                var neitherMatcherEnabled = !(caseSensitiveEnabled || caseInsensitiveEnabled);

                // Together, the two checks require exactly one matcher: case-sensitive on and
                // case-insensitive off passes, while both on or both off fails.
                if (bothMatchersEnabled)
                {
                    return PasswordRulesetValidationResult.Fail("Both password matchers cannot be enabled");
                }

                if (neitherMatcherEnabled)
                {
                    return PasswordRulesetValidationResult.Fail("At least one password matcher must be enabled");
                }

                var oneUpperRequired = rulesetData.GetRule(PasswordRuleKeys.OneUpperRequired)?.Enabled == true;

                var oneLowerRequired = rulesetData.GetRule(PasswordRuleKeys.OneLowerRequired)?.Enabled == true;


                var upperLowerSet = oneUpperRequired || oneLowerRequired;

                // The ruleset is rejected when either the upper or the lower requirement is
                // enabled together with the case-insensitive matcher.
                if (caseInsensitiveEnabled && upperLowerSet)
                {
                    return PasswordRulesetValidationResult.Fail("Enabling One Upper or One lower required with a case insensitive matchers doesn't make sense");
                }

                // This is reached only after all earlier checks pass, and its result is returned
                // unchanged.
                result = ValidateNonUserEditableRulesExists(rulesetData);

                return result;

            }
            catch (Exception oe)
            {
                // Exceptions are reported as a validation failure rather than rethrown, including
                // the NullReferenceException from a null rulesetData.
                GaldalinTrace.WriteException(oe);
                return PasswordRulesetValidationResult.Fail(oe.Message);
            }
        }

        /// <summary>
        /// Makes sure all non user editable rules exist
        /// </summary>
        /// <param name="rulesetData"></param>
        /// <returns></returns>
        private PasswordRulesetValidationResult ValidateNonUserEditableRulesExists(PasswordRulesetData rulesetData)
        {
            // A ruleset type other than Strong or Weak leaves the list unfiltered, but Validate
            // rejects None before calling this.
            var configurationAvailableRules = _configuration.AvailableRules();

            if (rulesetData.RulesetType == PasswordRulesetType.Strong)
            {
                configurationAvailableRules = configurationAvailableRules.Strong();
            }

            if (rulesetData.RulesetType == PasswordRulesetType.Weak)
            {
                configurationAvailableRules = configurationAvailableRules.Weak();
            }

            // Matcher rules are left out here because the exactly-one-enabled check in Validate
            // already covers them.
            var nonUserEditableRules = configurationAvailableRules.NonUserEditable().WithNoMatchers();

            foreach (var availablePasswordRule in nonUserEditableRules)
            {
                // Only presence is checked, so a rule that is present but disabled still satisfies
                // this.
                var ruleData = rulesetData.GetRule(availablePasswordRule.Id);

                if (ruleData == null)
                {
                    return PasswordRulesetValidationResult.Fail($"{availablePasswordRule.Id} rule isn't present");
                }
            }

            return PasswordRulesetValidationResult.Pass();
        }

        private PasswordRulesetValidationResult ValidateRulesetType(PasswordRulesetData rulesetData)
        {
            if (rulesetData.RulesetType == PasswordRulesetType.None)
            {
                return PasswordRulesetValidationResult.Fail("Ruleset type not set to either strong or weak");
            }

            return PasswordRulesetValidationResult.Pass();
        }
    }
}
