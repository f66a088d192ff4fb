/*
 * Hands the UI layer its password-rule helpers, creating a new instance on every call. Only the
 * view-model builder needs the business-layer factory passed in at construction; the request
 * builder and results translator are built without it.
 */
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.UI.Authentication;
using Galdalin.Engagement.UI.ExceptionHandling;

namespace Galdalin.Engagement.UI.PasswordRules
{
    public class UiPasswordRulesFactory : IUiPasswordRulesFactory
    {
        /// <summary>
        /// Kept only to pass into each new PasswordRulesViewModelBuilder.
        /// </summary>
        private readonly IBlPasswordRulesFactory _blPasswordRulesFactory;

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public UiPasswordRulesFactory(IBlPasswordRulesFactory blPasswordRulesFactory)
        {
            _blPasswordRulesFactory = blPasswordRulesFactory;
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public IChangePasswordRulesRequestBuilder GetChangePasswordRulesRequestBuilder()
        {
            return new ChangePasswordRulesRulsetRequestBuilder();
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public IAuthenticationResultsTranslator GetAuthenticationResultsTranslator()
        {
            return new AuthenticationResultsTranslator();
        }

        [CfrExceptionTranslation(CfrExceptionTranslationAdvice.DoNotTranslateInDebug)]
        public IPasswordRulesViewModelBuilder GetPasswordRulesViewModelBuilder()
        {
            // Each call returns a fresh builder, which asks the factory for its own ruleset
            // manager and rules builder when it is constructed.
            return new PasswordRulesViewModelBuilder(_blPasswordRulesFactory);
        }
    }
}
