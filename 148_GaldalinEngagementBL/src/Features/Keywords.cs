// The keywords and codes that 148's password rule and result enums carry in their [Description]s; their source is
// not in the tree and nothing in it gives their text: each is the name of the member it describes.
namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// Each keyword equals its holder's name without the "Constants" suffix, for example
    /// "CannotContainUserId". The [Description]s refer to these values, so changing a value changes
    /// the text those enums carry.
    /// </summary>
    internal static class CannotContainUserIdConstants
    {
        public const string Keyword = "CannotContainUserId";
    }

    internal static class CaseInsensitiveConstants
    {
        public const string Keyword = "CaseInsensitive";
    }

    internal static class CaseInsensitiveMatchConstants
    {
        public const string Keyword = "CaseInsensitiveMatch";
    }

    internal static class CaseSensitiveConstants
    {
        public const string Keyword = "CaseSensitive";
    }

    /// <summary>
    /// Holders that expose Code name result codes, while holders that expose Keyword name rule
    /// keywords. The two sets are kept apart by member name only.
    /// </summary>
    internal static class CaseSensitiveFailureOnlyConstants
    {
        public const string Code = "CaseSensitiveFailureOnly";
    }

    internal static class CaseSensitiveMatchConstants
    {
        public const string Keyword = "CaseSensitiveMatch";
    }

    internal static class CombinationFailureConstants
    {
        public const string Code = "CombinationFailure";
    }

    internal static class DisallowHistoricalReuseConstants
    {
        public const string Keyword = "DisallowHistoricalReuse";
    }

    internal static class ExceptionConstants
    {
        public const string Code = "Exception";
    }

    internal static class ExpiredConstants
    {
        public const string Code = "Expired";
    }

    internal static class ExpiresInDaysConstants
    {
        public const string Keyword = "ExpiresInDays";
    }

    internal static class MinimumCharactersRequiredConstants
    {
        public const string Keyword = "MinimumCharactersRequired";
    }

    internal static class MustChangeAtNextAuthenticationConstants
    {
        public const string Keyword = "MustChangeAtNextAuthentication";
    }

    /// <summary>
    /// Two keywords share this holder, and their values drop the "MustChange" prefix. This holder
    /// gives "AtNextAuthentication", while MustChangeAtNextAuthenticationConstants.Keyword is
    /// "MustChangeAtNextAuthentication".
    /// </summary>
    internal static class MustChangeWhenConstants
    {
        public const string AtNextAuthenticationKeyword = "AtNextAuthentication";
        public const string NeverKeyword = "Never";
    }

    internal static class NoneConstants
    {
        public const string Code = "None";
    }

    internal static class OneDigitRequiredConstants
    {
        public const string Keyword = "OneDigitRequired";
    }

    internal static class OneLowerRequiredConstants
    {
        public const string Keyword = "OneLowerRequired";
    }

    internal static class OneSpecialRequiredConstants
    {
        public const string Keyword = "OneSpecialRequired";
    }

    internal static class OneUpperRequiredConstants
    {
        public const string Keyword = "OneUpperRequired";
    }

    internal static class RulesetVersionMismatchConstants
    {
        public const string Keyword = "RulesetVersionMismatch";
    }

    internal static class StaffNotFoundConstants
    {
        public const string Code = "StaffNotFound";
    }

    internal static class ValidationConstants
    {
        public const string Code = "Validation";
    }

}

namespace Galdalin.Engagement.BL.Features.Hashing
{
    /// <summary>
    /// Hash keywords are the upper-case algorithm names. A case-sensitive comparison with "sha512"
    /// would not match.
    /// </summary>
    internal static class Sha512Constants
    {
        public const string Keyword = "SHA512";
    }

    internal static class Sha256Constants
    {
        public const string Keyword = "SHA256";
    }

}
