using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    /// <summary>
    /// Flags style enum to denote when a rule (within the corresponding module
    /// or area of the application such as WMAdmin, etc) can be applied.
    /// </summary>
    [Flags]
    public enum PasswordRuleApplicableWhen
    {
        /// <summary>
        /// Zero means the rule never applies.
        /// </summary>
        Never = 0,
        /// <summary>
        /// Combine bits for a rule that applies at both stages; 3 means authentication and change
        /// validation.
        /// </summary>
        Authentication = 1 << 0,
        ChangeValidation = 1 << 1
    }
}
