/*
 * Single point that hands out each password-rules collaborator: hashing, ruleset management,
 * validation, serialization, building, configuration, global options, authentication, matching and
 * version upgrade.
 */
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.GlobalOptions;
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.Passwords;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IBlPasswordRulesFactory
    {
        /// <summary>
        /// Each getter returns an interface, so callers do not depend on the concrete types the
        /// factory picks.
        /// </summary>
        IHasherFactory GetHasherFactory();
        IPasswordRulesetManager GetPasswordRulesetManager();
        IPasswordManager GetPasswordManager();
        IPasswordValidator GetPasswordValidator();
        IPasswordRulesGlobalOptionsItemDataSerializer GetPasswordRulesSerializer();
        IPasswordRulesBuilder GetPasswordRulesBuilder();
        IPasswordRulesConfiguration GetPasswordRulesConfiguration();
        IStrongPasswordGlobalOptionManager GetGlobalOptionManager();
        IAuthenticator GetAuthenticator();
        IPasswordMatcher GetPasswordMatcher();
        IPasswordVersionUpgrader GetPasswordVersionUpgrader();
        IPasswordRulesetBuilder GetPasswordRulsetBuilder();
    }
}
