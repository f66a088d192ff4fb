/*
 * Builds a ChangePasswordViewModel with fixed English labels and one rule row per enabled
 * change-validation rule in the current password rule set. The rule set's RulesetIsStrong flag
 * decides whether those rows are shown and used in validation. GetRuleText turns each rule id into
 * the sentence displayed for it, reading numeric settings from the concrete rule type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.Users;
using Galdalin.Engagement.UI.Annotations;

namespace Galdalin.Engagement.UI.Authentication
{
    public class ChangePasswordViewModelBuilder : IChangePasswordViewModelBuilder
    {
        private readonly IPasswordRulesBuilder _rulesBuilder;

        public ChangePasswordViewModelBuilder(IPasswordRulesBuilder rulesBuilder)
        {
            _rulesBuilder = rulesBuilder;
        }

        public ChangePasswordViewModel SetupViewModel(string userId, string password, string launchReason)
        {
            // The current rules are built here and built again inside GetPasswordRuleViewModels.
            var showPasswordRuleValidations = _rulesBuilder.BuildCurrentPasswordRules().RulesetIsStrong;
            // Initializers assign in the order written. ValidationResults and
            // ShowPasswordRuleValidations are set before UserId and ExistingPassword, whose
            // setters run Validate, so that first validation already sees the rule rows and the
            // show flag.
            return new ChangePasswordViewModel
            {
                ValidationResults = GetPasswordRuleViewModels(),
                ShowPasswordRuleValidations = showPasswordRuleValidations,
                FormTitle = "Change Password",
                PasswordRulesLabelText = "Password rules:",
                SubmitButtonText = "OK",
                CancelButtonText = "Cancel",
                ToggleShowPasswordButtonText = "Show",
                UserId = userId,
                ExistingPassword = password,
                FormMessage = launchReason,
            };
        }

        /// <summary>
        /// Each row carries the rule Id that Apply later uses to match incoming results. The method
        /// is virtual, so a subclass can supply its own rows.
        /// </summary>
        public virtual BindingList<PasswordRuleViewModel> GetPasswordRuleViewModels()
        {
            var bindingList = new BindingList<PasswordRuleViewModel>();

            foreach (var rule in (_rulesBuilder.BuildCurrentPasswordRules().GetEnabledChangeValidationRules()).ToList())
            {
                var validationResult = GetRuleText(rule);
                bindingList.Add(
                    new PasswordRuleViewModel(rule.Id, validationResult)
                );
            }
            return bindingList;
        }
        
        /// <summary>
        /// The casts assume the rule with a given Id is that concrete type, and a mismatch throws
        /// InvalidCastException. For example, MinimumCharactersRequired with NumberOfCharacters 8
        /// gives "At least 8 characters (Maximum 128)". The maximum is literal text, separate from
        /// PasswordMaxLength.
        /// </summary>
        private string GetRuleText([NotNull] IPasswordRule passwordRule)
        {
            string validationResult;
            switch (passwordRule.Id)
            {
                case PasswordRuleKeys.MinimumCharactersRequired:
                    var numberOfCharacters = ((MinimumRequiredCharactersRule)passwordRule).NumberOfCharacters;
                    validationResult = $"At least {numberOfCharacters} characters (Maximum 128)";
                    break;
                case PasswordRuleKeys.DisallowHistoricalReuse:
                    var count = ((DisallowHistoricalReuseRule)passwordRule).Count;
                    validationResult = $"Cannot re-use the last {count} passwords";
                    break;
                case PasswordRuleKeys.ExpiresInDays:
                    var days = ((PasswordExpiresInDaysRule)passwordRule).Days;
                    validationResult = $"Password expires in {days} days";
                    break;
                case PasswordRuleKeys.OneDigitRequired:
                    validationResult = "Must contain at least one digit (0 - 9)";
                    break;
                case PasswordRuleKeys.OneLowerRequired:
                    validationResult = "Must contain at least one lower case character (a - z)";
                    break;
                case PasswordRuleKeys.OneSpecialRequired:
                    validationResult =
                        "Must contain at least one special character `~!@#$%^&*()-_=+[{]}\\|;:\'\"<,>./?  (includes space)";
                    break;
                case PasswordRuleKeys.OneUpperRequired:
                    validationResult = "Must contain at least one upper case character (A - Z)";
                    break;
                case PasswordRuleKeys.CannotContainUserId:
                    validationResult = "Must not contain your login name";
                    break;
                default:
                    // An enabled rule id without a case here throws, which makes
                    // GetPasswordRuleViewModels and SetupViewModel fail.
                    throw new Exception($"No text for password rule id {passwordRule.Id:G}");
            }

            return validationResult;
        }
    }

}
