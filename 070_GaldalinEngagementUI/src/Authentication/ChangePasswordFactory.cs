/*
 * Builds the parts of the change-password flow. The orchestrator, presenter, view and translator
 * are created fresh on each call. The view-model builder, password manager and ruleset manager
 * come from the injected business-layer rules factory, are created on first request, and are then
 * cached for this factory's lifetime. The orchestrator is given this factory so that it can call
 * NewPresenter when it runs.
 */
using Galdalin.Engagement.BL.Features.Passwords;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.UI.Authentication
{
    public class ChangePasswordFactory : IChangePasswordFactory
    {
        #region main members
        /// <summary>
        /// This is the only source of the rules builder, password manager and ruleset manager. It
        /// is stored without a check, so a null value fails only when one of the lazy getters first
        /// uses it.
        /// </summary>
        private readonly IBlPasswordRulesFactory _blPasswordRulesFactory;

        private IPasswordManager _passwordManager;

        private IPasswordRulesetManager _passwordRulesetManager;

        /// <summary>
        /// Filled by GetChangePasswordViewModelBuilder. Every presenter made by this factory
        /// therefore shares the same builder instance.
        /// </summary>
        private ChangePasswordViewModelBuilder _viewModelBuilder;
        #endregion

        #region constructor
        public ChangePasswordFactory(IBlPasswordRulesFactory blPasswordRulesFactory)
        {
            #region preconditions
            #endregion

            #region code
            _blPasswordRulesFactory = blPasswordRulesFactory;
            #endregion
        }
        #endregion

        #region publicly callable methods
        public IChangePasswordOrchestrator NewOrchestrator(string userId, string password, string launchReason)
        {
            IChangePasswordOrchestrator result;

            #region preconditions
            #endregion

            #region code
            // Passing this lets the orchestrator ask the same factory for its presenter, so that
            // presenter uses this factory's cached builder.
            result = new ChangePasswordOrchestrator(this, userId, password, launchReason);
            #endregion

            return result;
        }

        public IChangePasswordPresenter NewPresenter(string userId, string password, string launchReason)
        {
            IChangePasswordViewModelBuilder viewModelBuilder;
            IAuthenticationResultsTranslator authenticationResultsTranslator;
            IChangePasswordPresenter presenter;


            #region code
            viewModelBuilder = GetChangePasswordViewModelBuilder();
            // A new translator is made for each presenter. The translator class has no fields, so
            // separate instances behave the same.
            authenticationResultsTranslator = GetAuthenticationResultTranslator();

            // The user id, password and launch reason pass through unchanged. The presenter is not
            // attached to a view here; the caller wires the two together.
            presenter = new ChangePasswordPresenter(
                userId, 
                password, 
                launchReason, viewModelBuilder, 
                authenticationResultsTranslator);
            #endregion

            return presenter;
        }

        public IChangePasswordView NewView()
        {
            IChangePasswordView result;

            #region preconditions
            #endregion

            #region code
            // ChangePasswordOrchestrator.Run builds its view directly rather than through this
            // method.
            result = new ChangePassWordView();
            #endregion

            return result;
        }

        public IAuthenticationResultsTranslator GetAuthenticationResultTranslator()
        {
            IAuthenticationResultsTranslator result;

            #region preconditions
            #endregion

            #region code
            result = new AuthenticationResultsTranslator();
            #endregion

            return result;
        }

        private IChangePasswordViewModelBuilder GetChangePasswordViewModelBuilder()
        {
            IChangePasswordViewModelBuilder result;
            IPasswordRulesBuilder rulesBuilder;


            // The rules builder is requested from the business-layer factory only on the first
            // call. Later calls return the cached view-model builder.
            if (_viewModelBuilder == null)
            {
                rulesBuilder = _blPasswordRulesFactory.GetPasswordRulesBuilder();

                _viewModelBuilder = new ChangePasswordViewModelBuilder(rulesBuilder);
            }
            result = _viewModelBuilder;

            return result;
        }

        public IPasswordRulesetManager GetPasswordRulesetManager()
        {
            IPasswordRulesetManager result;

            // The ruleset manager is fetched once and then reused on every later call.
            if (_passwordRulesetManager == null)
            {
                _passwordRulesetManager = _blPasswordRulesFactory.GetPasswordRulesetManager();
            }
            result = _passwordRulesetManager;

            return result;
        }

        public IPasswordManager GetPasswordManager()
        {
            IPasswordManager result;

            // The password manager is fetched once in the same lazy way and then reused.
            if (_passwordManager == null)
            {
                _passwordManager = _blPasswordRulesFactory.GetPasswordManager();
            }
            result = _passwordManager;

            return result;
        }
        #endregion
    }
}
