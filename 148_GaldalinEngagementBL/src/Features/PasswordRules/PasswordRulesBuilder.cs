/*
 * Turns stored password ruleset data into rule objects that can be run. BuildCurrentPasswordRules
 * reads the current ruleset through the ruleset manager taken from the factory. BuildPasswordRules
 * wraps that ruleset and converts each rule entry in turn with BuildPasswordRuleFrom. The rule Id
 * picks the concrete rule class, and the factory supplies the password manager, matcher or ruleset
 * manager that some rule types need.
 */
using System;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRulesBuilder : IPasswordRulesBuilder
    { 
        private readonly IBlPasswordRulesFactory    _factory;
        private readonly IPasswordRulesetManager _passwordRulesetManager;

        public PasswordRulesBuilder(IBlPasswordRulesFactory factory)
        {
            _factory                = factory;
            // Cached once here and used only to read the current ruleset; BuildPasswordRuleFrom
            // asks the factory again for its own instance.
            _passwordRulesetManager = factory.GetPasswordRulesetManager();
        }

        public IPasswordRules BuildCurrentPasswordRules()
        {
            // The stored data is read again on every call, so changes saved since the last call
            // are picked up.
            var data = _passwordRulesetManager.GetRulesData();
            var rules = BuildPasswordRules(data.CurrentRuleset);
            return rules;
        }
        public IPasswordRules BuildPasswordRules(PasswordRulesetData passwordRulesetData)
        {
            var rules = new PasswordRules(passwordRulesetData);
            // Rules are added in the order the ruleset lists them, and any unknown rule Id throws
            // and aborts the whole build.
            var items = passwordRulesetData.Rules.ToList();
            foreach (var ruleData in items)
            {                
                var rule = BuildPasswordRuleFrom(ruleData);                
                rules.Add(rule);
            }
            return rules;
        }

        /// <summary>
        /// Virtual, so a subclass can map further rule Ids or replace the mapping. For example, an
        /// entry whose Id is DisallowHistoricalReuse becomes a DisallowHistoricalReuseRule that
        /// holds the matcher.
        /// </summary>
        public virtual IPasswordRule BuildPasswordRuleFrom(PasswordRuleData passwordRuleData)
        {
            // All three dependencies are fetched on every call, even when the chosen rule uses
            // none of them.
            var passwordManager          = _factory.GetPasswordManager();
            var passwordMatcher          = _factory.GetPasswordMatcher();
            var passwordRulesetManager = _factory.GetPasswordRulesetManager();
            IPasswordRule rule;
            switch (passwordRuleData.Id)
            {
                case PasswordRuleKeys.MinimumCharactersRequired:
                    rule = new MinimumRequiredCharactersRule(passwordRuleData);
                    break;
                case PasswordRuleKeys.OneUpperRequired:
                    rule = new OneUpperCharacterRule(passwordRuleData);
                    break;
                case PasswordRuleKeys.OneLowerRequired:
                    rule = new OneLowerCharacterRule(passwordRuleData);
                    break;
                case PasswordRuleKeys.OneDigitRequired:
                    rule = new OneDigitCharacterRule(passwordRuleData);
                    break;
                case PasswordRuleKeys.OneSpecialRequired:
                    rule = new OneSpecialCharacterRule(passwordRuleData);
                    break;
                case PasswordRuleKeys.CannotContainUserId:
                    rule = new CannotContainUserIdRule(passwordRuleData);
                    break;
                case PasswordRuleKeys.DisallowHistoricalReuse:
                    rule = new DisallowHistoricalReuseRule(passwordRuleData, passwordMatcher);
                    break;
                case PasswordRuleKeys.ExpiresInDays:
                    rule = new PasswordExpiresInDaysRule(passwordRuleData, passwordManager);
                    break;
                case PasswordRuleKeys.MustChangeAtNextAuthentication:
                    rule = new MustChangeAtNextAuthenticationRule(passwordRuleData, passwordManager);
                    break;
                case PasswordRuleKeys.RulesetVersionMismatch:
                    rule = new CurrentRulesetVersionMismatchRule(passwordRuleData, passwordManager, passwordRulesetManager);
                    break;
                case PasswordRuleKeys.CaseInsensitiveMatch:
                    rule = new CaseInsensitiveMatchRule(passwordRuleData, passwordMatcher);
                    break;
                case PasswordRuleKeys.CaseSensitiveMatch:
                    rule = new CaseSensitiveMatchRule(passwordRuleData, passwordMatcher);
                    break;
                // An Id with no case here is an error, not a rule that is skipped.
                default:
                    throw new Exception("cannot create rule from rule data");
            }
            return rule;
        }
    }
}
