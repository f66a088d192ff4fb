using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.GlobalOptions;
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// BL object factory.  Wires together objects in the Password Rules feature.
    /// </summary>
    public class BlPasswordRulesFactory : IBlPasswordRulesFactory
    {
        /// <summary>
        /// Each field caches one lazily built object, so every getter that fills a field returns
        /// the same instance for the life of this factory. None of the getters lock, so two threads
        /// calling a getter for the first time at once can each build an instance.
        /// </summary>
        private IAuthenticator _authenticator;
        private PasswordRulesConfiguration _configuration;
        private IStrongPasswordGlobalOptionManager _globalOptionsManager;
        private IPasswordRulesGlobalOptionsItemDataSerializer _globalOptionsSerializer;
        private IHasherFactory _hasherFactory;
        private IPasswordManager _passwordManager;
        private IPasswordRulesetBuilder _passwordRulesetBuilder;
        private PasswordValidator _passwordValidator;
        private IPasswordVersionUpgrader _passwordVersionUpgrader;
        private IPasswordRulesBuilder _rulesBuilder;
        private IPasswordRulesetManager _rulesetManager;

        /// <summary>
        /// Get a password manager, which handles the details of storing and verifying user passwords.
        /// </summary>
        /// <returns>An <see cref="IPasswordManager"/>.</returns>
        public IPasswordManager GetPasswordManager()
        {
            // The manager is built once and then shared by the authenticator and the version
            // upgrader, which both get it through this method.
            if (_passwordManager == null)
            {
                // The ruleset manager is taken from its getter, so the cached instance is shared
                // rather than a second one being built.
                IPasswordRulesetManager rulesetManager = GetPasswordRulesetManager();
                IStaffDataSerializer staffDataSerializer = new StaffDataSerializer();
                SaltGenerator saltGenerator = new SaltGenerator();
                // The password data builder and the matcher both take the same cached hasher
                // factory, so stored hashes and checked hashes go through one factory instance.
                IHasherFactory hasherFactory = GetHasherFactory();
                IPasswordUpgradeSage passwordUpgradeSage = new PasswordUpgradeSage();
                IPasswordDataBuilder passwordDataBuilder = new PasswordDataBuilder(saltGenerator, hasherFactory);
                // This validator is a separate instance from the one GetPasswordValidator caches,
                // but it uses the same cached rules builder.
                IPasswordValidator passwordValidator = new PasswordValidator(GetPasswordRulesBuilder());
                
                _passwordManager = new PasswordManager(rulesetManager, staffDataSerializer, passwordUpgradeSage, passwordDataBuilder, passwordValidator);
            }

            return _passwordManager;
        }

        /// <summary>
        /// Get a Hasher factory.
        /// </summary>
        /// <returns>An <see cref="IHasherFactory"/>.</returns>
        public IHasherFactory GetHasherFactory()
        {
            if (_hasherFactory == null)
            {
                _hasherFactory = new HasherFactory();
            }

            return _hasherFactory;
        }

        /// <summary>
        /// Get a password ruleset manager, which handles the details of managing individual password rules.
        /// </summary>
        /// <returns>An <see cref="IPasswordRulesetManager"/>.</returns>
        public IPasswordRulesetManager GetPasswordRulesetManager()
        {
            // Building the ruleset manager also fills the global option manager, configuration and
            // ruleset builder caches. Later calls to those getters return the instances wired in
            // here.
            if (_rulesetManager == null)
            {
                IStrongPasswordGlobalOptionManager globalOptionsManager = GetGlobalOptionManager();
                IPasswordRulesConfiguration configuration = GetPasswordRulesConfiguration();
                IPasswordRulesetBuilder builder = GetPasswordRulsetBuilder();
                // The validator is handed to both the cleaner and the manager, so both check
                // rulesets against the same configuration.
                IPasswordRulesetValidator validator = new PasswordRulesetValidator(configuration);
                IPasswordRulesetCleaner cleaner = new PasswordRulesetCleaner(globalOptionsManager, builder, validator);
                _rulesetManager = new PasswordRulesetManager(globalOptionsManager, validator, builder, cleaner);
            }

            return _rulesetManager;
        }

        /// <summary>
        /// Get an object that can serialize/deserialize <see cref="PasswordRulesGlobalOptionsItemData"/>
        /// </summary>
        /// <returns>A <see cref="IPasswordRulesGlobalOptionsItemDataSerializer"/>.</returns>
        public IPasswordRulesGlobalOptionsItemDataSerializer GetPasswordRulesSerializer()
        {
            if (_globalOptionsSerializer == null)
            {
                _globalOptionsSerializer = new PasswordRulesGlobalOptionsItemDataSerializer();
            }

            return _globalOptionsSerializer;
        }

        /// <summary>
        /// Get a password rules configuration object
        /// </summary>
        /// <returns>A <see cref="IPasswordRulesConfiguration"/>.</returns>
        public IPasswordRulesConfiguration GetPasswordRulesConfiguration()
        {
            if (_configuration == null)
            {
                _configuration = new PasswordRulesConfiguration();
            }

            return _configuration;
        }

        /// <summary>
        /// Get a password rules global option manager.
        /// </summary>
        /// <returns>An <see cref="IStrongPasswordGlobalOptionManager"/>.</returns>
        public IStrongPasswordGlobalOptionManager GetGlobalOptionManager()
        {
            if (_globalOptionsManager == null)
            {
                IPasswordRulesGlobalOptionsItemDataSerializer serializer = GetPasswordRulesSerializer();
                _globalOptionsManager = new StrongPasswordGlobalOptionManager(serializer);
            }

            return _globalOptionsManager;
        }

        /// <summary>
        /// Get an <see cref="IAuthenticator"/>.
        /// </summary>
        /// <returns>An authenticator.</returns>
        public IAuthenticator GetAuthenticator()
        {
            // Building the authenticator fills the password manager, validator and version
            // upgrader caches, in that order, if they are still empty.
            if (_authenticator == null)
            {
                _authenticator = new Authenticator(GetPasswordManager(), GetPasswordValidator(), GetPasswordVersionUpgrader());
            }

            return _authenticator;
        }

        /// <summary>
        /// Get an object that can validate actions involving creating a new user password.
        /// </summary>
        /// <returns>An <see cref="IPasswordValidator"/>.</returns>
        public IPasswordValidator GetPasswordValidator()
        {
            if (_passwordValidator == null)
            {
                IPasswordRulesBuilder rulesBuilder = GetPasswordRulesBuilder();
                _passwordValidator = new PasswordValidator(rulesBuilder);
            }

            return _passwordValidator;
        }

        /// <summary>
        /// Get an object that can build a collection of password rules.
        /// </summary>
        /// <returns>An <see cref="IPasswordRulesBuilder"/>.</returns>
        public IPasswordRulesBuilder GetPasswordRulesBuilder()
        {
            if (_rulesBuilder == null)
            {
                // The rules builder gets the factory itself, so rules it builds can obtain their
                // collaborators through these getters. Any getter reached from inside it must not
                // call back into GetPasswordRulesBuilder before _rulesBuilder is set, or it would
                // recurse.
                _rulesBuilder = new PasswordRulesBuilder(this);
            }

            return _rulesBuilder;
        }

        /// <summary>
        /// Get an object that can determine whether a plain-text password matches stored password crypto-metadata.
        /// </summary>
        /// <returns>An <see cref="IPasswordMatcher"/>.</returns>
        public IPasswordMatcher GetPasswordMatcher()
        {
            // This is not cached, so each call returns a new matcher. All of them share the cached
            // hasher factory.
            IPasswordMatcher matcher = new PasswordMatcher(GetHasherFactory());
            return matcher;
        }

        /// <summary>
        /// Get an object that can upgrade a user to support a new version of the rules ruleset.
        /// </summary>
        /// <returns>An <see cref="IPasswordVersionUpgrader"/>.</returns>
        public IPasswordVersionUpgrader GetPasswordVersionUpgrader()
        {
            if (_passwordVersionUpgrader == null)
            {
                // Fetching these three through their getters means the upgrader works on the same
                // manager, validator and ruleset manager as the authenticator.
                IPasswordManager passwordManager = GetPasswordManager();
                IPasswordValidator passwordValidator = GetPasswordValidator();
                IPasswordRulesetManager rulesetManager = GetPasswordRulesetManager();
                _passwordVersionUpgrader = new PasswordVersionUpgrader(passwordManager, passwordValidator, rulesetManager);
            }

            return _passwordVersionUpgrader;
        }

        /// <summary>
        /// Get an object that can build rules for password options.
        /// </summary>
        /// <returns>An <see cref="IPasswordRulesetBuilder"/>.</returns>
        public IPasswordRulesetBuilder GetPasswordRulsetBuilder()
        {
            if (_passwordRulesetBuilder == null)
            {
                IPasswordRulesConfiguration configuration = GetPasswordRulesConfiguration();
                _passwordRulesetBuilder = new PasswordRulesetBuilder(configuration);
            }

            return _passwordRulesetBuilder;

        }
    }
}
