using System.ComponentModel;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// Rule ids; each maps to a keyword through its description.
    /// </summary>
    public enum PasswordRuleKeys
    {
        /// <summary>
        /// Values 0 to 7 are rules on the password itself.
        /// </summary>
        [Description(MinimumCharactersRequiredConstants.Keyword)]
        MinimumCharactersRequired = 0,
        [Description(OneUpperRequiredConstants.Keyword)]
        OneUpperRequired = 1,

        /// <summary>
        /// Single-character class requirements follow in order.
        /// </summary>
        [Description(OneLowerRequiredConstants.Keyword)]
        OneLowerRequired = 2,
        [Description(OneDigitRequiredConstants.Keyword)]
        OneDigitRequired = 3,
        [Description(OneSpecialRequiredConstants.Keyword)]
        OneSpecialRequired = 4,
        /// <summary>
        /// Rules on the user id and on history.
        /// </summary>
        [Description(CannotContainUserIdConstants.Keyword)]
        CannotContainUserId = 5,
        [Description(DisallowHistoricalReuseConstants.Keyword)]
        DisallowHistoricalReuse = 6,
        /// <summary>
        /// Sets expiry in days.
        /// </summary>
        [Description(ExpiresInDaysConstants.Keyword)]
        ExpiresInDays = 7,
        /// <summary>
        /// Mismatch indicates if the stored staff password has a different ruleset version than the application.
        /// </summary>
        [Description(RulesetVersionMismatchConstants.Keyword)]
        RulesetVersionMismatch = 8,
        /// <summary>
        /// Must change indicates if the stored staff password is marked as requiring a change.
        /// </summary>
        [Description(MustChangeAtNextAuthenticationConstants.Keyword)]
        MustChangeAtNextAuthentication = 9,
        /// <summary>
        /// Match rules decide whether password comparison is case sensitive.
        /// </summary>
        [Description(CaseSensitiveMatchConstants.Keyword)]
        CaseSensitiveMatch = 10,
        /// <summary>
        /// Counterpart of the case sensitive match.
        /// </summary>
        [Description(CaseInsensitiveMatchConstants.Keyword)]
        CaseInsensitiveMatch = 11
    }
}
