/*
 * Builds the view model for the password-rules settings screen from the rules the business layer
 * currently holds. Build reads the current ruleset and swaps in a default strong ruleset when the
 * current one is not strong. Each Setup method then copies one rule into the view model. Every
 * rule is requested as configurable in the WmAdmin location. The numeric rules also get fixed
 * input bounds and a default value that stands when the rule is disabled. Each Setup method writes
 * its own view-model properties, so their call order does not change the result.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.UI.ExceptionHandling;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public class PasswordRulesViewModelBuilder : IPasswordRulesViewModelBuilder
    {
        /// <summary>
        /// Supplies the current ruleset version and the default strong ruleset.
        /// </summary>
        private readonly IPasswordRulesetManager _manager;
        /// <summary>
        /// Turns stored ruleset data into the rule set that the Setup methods query.
        /// </summary>
        private readonly IPasswordRulesBuilder _rulesBuilder;

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public PasswordRulesViewModelBuilder(IBlPasswordRulesFactory blPasswordRuleFactory)
        {
            _manager = blPasswordRuleFactory.GetPasswordRulesetManager();
            _rulesBuilder = blPasswordRuleFactory.GetPasswordRulesBuilder();
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public PasswordRulesViewModel Build()
        {
            var currentRulesetVersion = _manager.GetCurrentRulesetVersion();
            // The view model keeps the current version even when the strong default is substituted
            // below.
            var viewModel = new PasswordRulesViewModel { CurrentRulesetVersion = currentRulesetVersion };
            var rules = _rulesBuilder.BuildCurrentPasswordRules();
            // When RulesetIsStrong is false, the screen presents the default strong rules instead
            // of the stored ones.
            if (!rules.RulesetIsStrong)
            {
                // The default is requested for the next version, so with current version 3 the
                // substituted data is built for version 4.
                var rulesetData = _manager.GetDefaultStrongRuleset(currentRulesetVersion + 1);
                rules = _rulesBuilder.BuildPasswordRules(rulesetData);
            }
            
            SetupMinimumLengthRule(rules, viewModel);
            SetupOneUpperRule(rules, viewModel);
            SetupOneLowerRule(rules, viewModel);
            SetupOneDigitRule(rules, viewModel);
            SetupOneSpecialRule(rules, viewModel);
            SetupCannotContainUserIdRule(rules, viewModel);
            SetupDisallowHistoricalReuseRule(rules, viewModel);
            SetupPasswordExpiresInDaysRule(rules, viewModel);
            
            return viewModel;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupPasswordExpiresInDaysRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            var expireDaysRule = rules.GetRuleConfigurableIn<PasswordExpiresInDaysRule>(PasswordRuleKeys.ExpiresInDays, PasswordConfigurationLocation.WmAdmin);

            // Days range from 1 to 365. When the rule is disabled the days field is still set, to
            // 90, and only an enabled rule replaces it with its own count.
            viewModel.ExpireDaysMinimum = 1;
            viewModel.ExpireDaysMaximum = 365;
            viewModel.PasswordExpiresInDays = expireDaysRule.Enabled;
            viewModel.ExpireDays = 90;
            if (expireDaysRule.Enabled)
            {
                viewModel.ExpireDays = expireDaysRule.Days;
            }
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupMinimumLengthRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            viewModel.MinimumCharacterLengthMinimum = 1;
            viewModel.MinimumCharacterLengthMaximum = 128;
            var minimumCharactersRule = rules.GetRuleConfigurableIn<MinimumRequiredCharactersRule>(PasswordRuleKeys.MinimumCharactersRequired, PasswordConfigurationLocation.WmAdmin);
            viewModel.MinimumCharacters = minimumCharactersRule.Enabled;
            // 13 is shown when the rule is disabled; an enabled rule replaces it with its own
            // length. The bounds set above are 1 to 128.
            viewModel.MinimumCharacterLength = 13;
            if (minimumCharactersRule.Enabled)
            {
                viewModel.MinimumCharacterLength = minimumCharactersRule.NumberOfCharacters;
            }
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupDisallowHistoricalReuseRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            viewModel.HistoricalReuseCountMinimum = 1;
            viewModel.HistoricalReuseCountMaximum = 100;
            var historicalReuseRule = rules.GetRuleConfigurableIn<DisallowHistoricalReuseRule>(PasswordRuleKeys.DisallowHistoricalReuse, PasswordConfigurationLocation.WmAdmin);
            viewModel.HistoricalReuse = historicalReuseRule.Enabled;
            // Defaults to 4 previous passwords, within a range of 1 to 100, unless the enabled
            // rule supplies its own count.
            viewModel.HistoricalReuseCount = 4;
            if (historicalReuseRule.Enabled)
            {
                viewModel.HistoricalReuseCount = historicalReuseRule.Count;
            }
        }
        
        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupCannotContainUserIdRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            // Only the on/off state is copied for this rule and for the one-character rules below;
            // no numeric setting is read for them.
            var cannotContainlogin = rules.GetRuleConfigurableIn<CannotContainUserIdRule>(PasswordRuleKeys.CannotContainUserId, PasswordConfigurationLocation.WmAdmin);
            viewModel.CannotContainLogin = cannotContainlogin.Enabled;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupOneSpecialRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            var oneSpecialCharacter = rules.GetRuleConfigurableIn<OneSpecialCharacterRule>(PasswordRuleKeys.OneSpecialRequired, PasswordConfigurationLocation.WmAdmin);
            viewModel.OneSpecialCharacter = oneSpecialCharacter.Enabled;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupOneDigitRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            var oneDigit = rules.GetRuleConfigurableIn<OneDigitCharacterRule>(PasswordRuleKeys.OneDigitRequired, PasswordConfigurationLocation.WmAdmin);
            viewModel.OneDigit = oneDigit.Enabled;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupOneLowerRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            var oneLowerCharacter = rules.GetRuleConfigurableIn<OneLowerCharacterRule>(PasswordRuleKeys.OneLowerRequired, PasswordConfigurationLocation.WmAdmin);
            viewModel.OneLowerCharacter = oneLowerCharacter.Enabled;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        private void SetupOneUpperRule(IPasswordRules rules, PasswordRulesViewModel viewModel)
        {
            var oneUpperCharacterRule = rules.GetRuleConfigurableIn<OneUpperCharacterRule>(PasswordRuleKeys.OneUpperRequired, PasswordConfigurationLocation.WmAdmin);
            viewModel.OneUpperCharacter = oneUpperCharacterRule.Enabled;
        }
    }
}
