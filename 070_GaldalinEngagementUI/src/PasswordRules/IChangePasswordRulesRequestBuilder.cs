/*
 * Builds a strong-password ruleset change request from the rules view model.
 */
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.UI.PasswordRules
{
	public interface IChangePasswordRulesRequestBuilder
	{
		ChangeStrongPasswordRulesetRequest Build(PasswordRulesViewModel viewModel);
	}
}
