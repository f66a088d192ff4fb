/*
 * Reads, validates and stores password rulesets kept in the strong password global option, and
 * answers questions about the current ruleset. Every query starts from GetRulesData, which loads
 * the stored data and passes it through the ruleset cleaner first, so no answer is cached between
 * calls. Add validates a new ruleset, appends it to the loaded data and saves the whole set back
 * through the global option manager.
 */
using System;
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRulesetManager : IPasswordRulesetManager
    {
        private readonly IPasswordRulesetBuilder _rulesetBuilder;
        private readonly IPasswordRulesetCleaner _rulesetCleaner;
        private readonly IPasswordRulesetValidator _rulesetValidator;
        private readonly IStrongPasswordGlobalOptionManager _strongPasswordGlobalOptionManager;


        public PasswordRulesetManager
            (
                IStrongPasswordGlobalOptionManager strongPasswordStrongPasswordGlobalOptionManager,
                IPasswordRulesetValidator          rulesetValidator,
                IPasswordRulesetBuilder            rulesetBuilder,
                IPasswordRulesetCleaner            rulesetCleaner)
        {
            _strongPasswordGlobalOptionManager = strongPasswordStrongPasswordGlobalOptionManager;
            _rulesetValidator                  = rulesetValidator;
            _rulesetBuilder                    = rulesetBuilder;
            _rulesetCleaner                    = rulesetCleaner;
        }


        public void Add(PasswordRulesetData rulesetData)
        {
            // The stored data is loaded before validation, but it is written back only when the
            // new ruleset passes.
            var data   = GetRulesData();
            var result = _rulesetValidator.Validate(rulesetData);
            if (!result.Succeeded)
            {
                // The validation result travels in the exception's Data under a fixed key, so
                // callers can read it back.
                var exception = new Exception("Password Ruleset Validation failed");
                exception.Data.Add("PasswordRulesetValidationResult", result);
                throw exception;
            }
            data.Add(rulesetData);
            _strongPasswordGlobalOptionManager.SaveOption(data);
        }

        public PasswordRulesData GetRulesData()
        {
            var data = _strongPasswordGlobalOptionManager.GetRulesData();
            // The cleaner receives the loaded object itself, and that same object is returned
            // afterwards.
            _rulesetCleaner.FixupRulesData(data);
            return data;
        }
        public PasswordRulesetData GetDefaultStrongRuleset(int id)
        {
            return new PasswordRulesetData
            (
                _rulesetBuilder.GetDefaultStrongRuleset(),
                id
            );
        }
        public HasherKeys DefaultAlgorithm() =>
            GetRulesData().DefaultAlgorithm;

        /// <summary>
        /// Falls back to 5 when strong passwords are off, when the history rule is missing or
        /// disabled, or when its Count cannot be converted.
        /// </summary>
        public int GetPasswordHistoryMaxLength()
        {
            if (!_strongPasswordGlobalOptionManager.IsEnabled)
            {
                return 5;
            }
            var rulesetData = GetRulesData().CurrentRuleset;
            var ruleData    = rulesetData.GetRule(PasswordRuleKeys.DisallowHistoricalReuse);
            if (ruleData == null)
            {
                return 5;
            }
            if (!ruleData.Enabled)
            {
                return 5;
            }
            try
            {
                // Count defaults to the string "1". A value of "12" gives 12, while "abc" makes
                // Convert.ToInt32 throw, and the catch returns 5.
                return Convert.ToInt32(ruleData.GetParameterValue("Count", 1.ToString()));
            }
            catch (Exception)
            {
                return 5;
            }
        }

        public int GetCurrentRulesetVersion()
        {
            var data = GetRulesData();
            if (data == null)
            {
                throw new Exception("could not find current password ruleset");
            }
            return data.CurrentRuleset.Id;
        }

        /// <summary>
        /// Exactly one of the two matcher rules must be present and enabled; having both or neither
        /// throws. With only CaseSensitiveMatch enabled, the result is Sensitive.
        /// </summary>
        public PasswordRulesetCaseSensitivity GetCurrentCaseSensitivity()
        {
            var ruleset    = GetRulesData().CurrentRuleset;
            var lowerMatch = ruleset.GetRule(PasswordRuleKeys.CaseInsensitiveMatch);
            var upperMatch = ruleset.GetRule(PasswordRuleKeys.CaseSensitiveMatch);
            if (upperMatch != null && upperMatch.Enabled && lowerMatch != null && lowerMatch.Enabled)
            {
                throw new Exception("both password matchers are enabled");
            }
            if (upperMatch != null && upperMatch.Enabled)
            {
                return PasswordRulesetCaseSensitivity.Sensitive;
            }
            if (lowerMatch != null && lowerMatch.Enabled)
            {
                return PasswordRulesetCaseSensitivity.Insensitive;
            }
            throw new Exception("no password matcher enabled");
        }

        public DateTime? GetExpiration()
        {
            // A missing or disabled expiry rule yields null rather than a date.
            var ruleData = GetRulesData().CurrentRuleset.GetRule(PasswordRuleKeys.ExpiresInDays);
            if (ruleData == null)
            {
                return null;
            }
            if (!(ruleData.Enabled))
            {
                return null;
            }
            // Days defaults to 1. With Days set to 90, the expiry is 90 days after the current UTC
            // time.
            var daysToLive = ruleData.GetParameterIntValue("Days", 1);
            return DateTime.UtcNow.AddDays(daysToLive);
        }

        public PasswordRulesetType GetCurrentRulsetType()
        {
            var data = GetRulesData();
            if (data == null)
            {
                throw new Exception("could not find current password ruleset");
            }
            return data.CurrentRuleset.RulesetType;
        }
    }
}
