/*
 * Turns the password-rules view model into a ChangeStrongPasswordRulesetRequest by copying each
 * on/off rule flag across, one helper per rule. For the three rules that carry a number (minimum
 * length, history reuse count, expiry days), the number is copied only when its flag is on. When
 * the flag is off, the request keeps its own default for that count.
 */
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public class ChangePasswordRulesRulsetRequestBuilder : IChangePasswordRulesRequestBuilder
    {
        /// <summary>
        /// Creates a new request on each call. Each Apply helper writes only its own request
        /// properties, so the order of the calls does not change the result.
        /// </summary>
        public ChangeStrongPasswordRulesetRequest Build(PasswordRulesViewModel viewModel)
        {
            var request = new ChangeStrongPasswordRulesetRequest();
            ApplyMinimumCharacter(request, viewModel);
            ApplyOneUpper(request, viewModel);
            ApplyOneLower(request, viewModel);
            ApplyOneDigit(request, viewModel);
            ApplyOneSpecial(request, viewModel);
            ApplyCannotContainLogin(request, viewModel);
            ApplyHistoricalReuse(request, viewModel);
            ApplyExpiresInDays(request, viewModel);

            return request;
        }

        /// <summary>
        /// The expiry count follows its flag. For example, with PasswordExpiresInDays false and
        /// ExpireDays 90, the 90 is ignored and PasswordExiresInDaysCount keeps the request's
        /// default.
        /// </summary>
        private void ApplyExpiresInDays(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.PasswordExpiresInDaysEnabled = viewModel.PasswordExpiresInDays;
            if (request.PasswordExpiresInDaysEnabled)
                request.PasswordExiresInDaysCount = viewModel.ExpireDays;
        }

        /// <summary>
        /// Same pattern as expiry: HistoricalReuseCount is copied only when the history rule is
        /// enabled.
        /// </summary>
        private void ApplyHistoricalReuse(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.DisallowHistoricalReuseEnabled = viewModel.HistoricalReuse;
            if (request.DisallowHistoricalReuseEnabled)
                request.HistoricalReuseCount = viewModel.HistoricalReuseCount;
        }

        private void ApplyCannotContainLogin(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.CannotContainLoginEnabled = viewModel.CannotContainLogin;
        }

        private void ApplyOneSpecial(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.OneSpecialEnabled = viewModel.OneSpecialCharacter;
        }

        private void ApplyOneDigit(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.OneDigitEnabled = viewModel.OneDigit;
        }

        private void ApplyOneLower(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.OneLowerEnabled = viewModel.OneLowerCharacter;
        }

        private void ApplyOneUpper(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.OneUpperEnabled = viewModel.OneUpperCharacter;
        }

        /// <summary>
        /// MinimumCharacterLength reaches the request only when MinimumCharacters is on.
        /// </summary>
        private void ApplyMinimumCharacter(ChangeStrongPasswordRulesetRequest request, PasswordRulesViewModel viewModel)
        {
            request.MininumCharactersEnabled = viewModel.MinimumCharacters;
            if (request.MininumCharactersEnabled)
                request.MinimumCharacters = viewModel.MinimumCharacterLength;
        }
    }
}
