/*
 * Reads and adds password rulesets and reports current settings: default hash algorithm, history
 * length, version, case sensitivity, expiration and ruleset type.
 */
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.Passwords;
using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public interface IPasswordRulesetManager
    {
        void Add(PasswordRulesetData ruleset);
        HasherKeys DefaultAlgorithm();
        int GetPasswordHistoryMaxLength();
        int GetCurrentRulesetVersion();
        PasswordRulesetCaseSensitivity GetCurrentCaseSensitivity();
        /// <summary>
        /// Nullable, so a ruleset can report no expiration.
        /// </summary>
        DateTime? GetExpiration();
        PasswordRulesetType GetCurrentRulsetType();

        PasswordRulesData GetRulesData();
        PasswordRulesetData GetDefaultStrongRuleset(int id);
    }
}
