using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.Authentication;

namespace Galdalin.Engagement.UI.Authentication
{
    /// <summary>
    /// Translates the BL Authentication to a localized string
    /// </summary>
    public interface IAuthenticationResultsTranslator
    {
        /// <summary>
        /// Returns a Result holding the localized text for a general authentication result.
        /// </summary>
        Result<string> Translate(AuthenticationResult authenticationResult);
        /// <summary>
        /// A separate translation for results that come from a password change.
        /// </summary>
        Result<string> TranslateChangePasswordAuthenticationResults(AuthenticationResult authenticationResult);
    }
}
