/*
 * Builds the password rules view model from no inputs.
 */
namespace Galdalin.Engagement.UI.PasswordRules
{
	public interface IPasswordRulesViewModelBuilder
	{
		PasswordRulesViewModel Build();
	}
}
