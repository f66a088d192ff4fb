/*
 * Supplies password rules helpers: the view model builder, the change request builder, and a
 * translator of the same type that the change-password factory returns.
 */
using Galdalin.Engagement.UI.Authentication;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public interface IUiPasswordRulesFactory
	{
		IPasswordRulesViewModelBuilder GetPasswordRulesViewModelBuilder();
		IChangePasswordRulesRequestBuilder GetChangePasswordRulesRequestBuilder();
		IAuthenticationResultsTranslator GetAuthenticationResultsTranslator();
		
	}
}
