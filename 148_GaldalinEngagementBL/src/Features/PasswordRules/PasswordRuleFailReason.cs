using System.ComponentModel;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// Why a rule check failed; each value maps to a code through its description.
    /// </summary>
    public enum PasswordRuleFailReason
    {
        /// <summary>
        /// Zero means no failure.
        /// </summary>
        [Description(NoneConstants.Code)]
        None = 0,

        /// <summary>
        /// Are functionality IS different.
        /// </summary>
        [Description(CombinationFailureConstants.Code)]
        CombinationFailed = 1,

        /// <summary>
        /// Are functionality IS idenitical.
        /// </summary>
        [Description(CaseSensitiveFailureOnlyConstants.Code)]
        CaseSensitiveFailureOnly = 2,

        /// <summary>
        /// Can be possibly ignored
        /// </summary>
        [Description(ExpiredConstants.Code)]
        Expired = 3,

        /// <summary>
        /// Can be possibly ignored
        /// </summary>
        [Description(StaffNotFoundConstants.Code)]
        StaffNotFound = 4,

        /// <summary>
        /// Marks a failed validation check.
        /// </summary>
        [Description(ValidationConstants.Code)]
        Validation = 5,

        /// <summary>
        /// Can be possibly ignored
        /// </summary>
        [Description(ExceptionConstants.Code)]
        Exception = 6
    }
}
