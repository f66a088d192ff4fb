/*
 * Carries every input needed to create or replace a user's password record: the user and plaintext
 * password, the salting strategy and hasher to use, the ruleset version, type and case sensitivity
 * in force, expiry and forced-change settings, and the reason for a forced change. Values are set
 * once in the constructor and read back through properties of the same name. The constructor
 * performs no checks, so null strings or a null expiry pass through unchanged. CurrentRulesetType
 * is the one value a caller may replace after construction.
 */
using Galdalin.Engagement.BL.Features.Hashing;
using Galdalin.Engagement.BL.Features.PasswordRules;
using System;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    public class CreatePasswordContext
    {
        private readonly PasswordStorageStyle _previousStorageStyle;
        private readonly ForceChangeReason _forceReason;
        private readonly DateTime _lastChangedDate;
        private readonly bool _updateLastChangedBy;
        private readonly string _userId;
        private readonly string _password;
        private readonly SaltGenerationStrategy _saltStrategy;
        private readonly HasherKeys _currentAlgo;
        private readonly int _currentRulesetVersion;
        private readonly PasswordMustChangeWhen _mustChangeWhen;
        private readonly DateTime? _expiresAfter;
        private readonly PasswordRulesetCaseSensitivity _caseSensitivity;
        /// <summary>
        /// Not readonly, unlike every other field, because CurrentRulesetType exposes a public
        /// setter.
        /// </summary>
        private PasswordRulesetType _currentRulesetType;

        /// <summary>
        /// updateLastChangedBy defaults to false, so callers that omit it get UpdateLastChangedBy
        /// switched off.
        /// </summary>
        public CreatePasswordContext(
            string userId,
            string password,
            SaltGenerationStrategy saltStrategy,
            HasherKeys currentAlgorithm,
            int currentRulesetVersion,
            PasswordMustChangeWhen mustChangeWhen,
            DateTime? expiresAfter,
            DateTime lastChangedDate,
            PasswordRulesetCaseSensitivity caseSensitivity,
            PasswordRulesetType rulesetType,
            PasswordStorageStyle previousStorageStyle,
            ForceChangeReason forceReason,
            bool updateLastChangedBy = false)
        {
            _userId = userId;
            _password = password;
            _saltStrategy = saltStrategy;
            _currentAlgo = currentAlgorithm;
            _currentRulesetVersion = currentRulesetVersion;
            _mustChangeWhen = mustChangeWhen;
            _expiresAfter = expiresAfter;
            _lastChangedDate = lastChangedDate;
            _caseSensitivity = caseSensitivity;
            // Assigned through the property setter rather than the field; the result is the same,
            // since the setter only stores the value.
            CurrentRulesetType = rulesetType;
            _previousStorageStyle = previousStorageStyle;
            _forceReason = forceReason;
            _updateLastChangedBy = updateLastChangedBy;
        }

        public PasswordStorageStyle PreviousStorageStyle => _previousStorageStyle;
        public ForceChangeReason ForceReason => _forceReason;
        public DateTime LastChangedDate => _lastChangedDate;
        public bool UpdateLastChangedBy => _updateLastChangedBy;
        public string UserId => _userId;
        public string Password => _password;
        public SaltGenerationStrategy SaltStrategy => _saltStrategy;
        public HasherKeys CurrentAlgorithm => _currentAlgo;
        public int CurrentRulesetVersion => _currentRulesetVersion;
        public PasswordMustChangeWhen MustChangeWhen => _mustChangeWhen;
        /// <summary>
        /// Null means no expiry date is recorded; the value is returned exactly as given to the
        /// constructor.
        /// </summary>
        public DateTime? ExpiresAfter => _expiresAfter;
        public PasswordRulesetCaseSensitivity CaseSensitivity => _caseSensitivity;
        public PasswordRulesetType CurrentRulesetType 
        {
            get => _currentRulesetType;
            set
            {
                _currentRulesetType = value;
            }
        }
    }
}
