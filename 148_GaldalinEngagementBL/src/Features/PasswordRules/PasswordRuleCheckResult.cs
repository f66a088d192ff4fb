/*
 * Holds the outcome of one password rule check. Outcomes are built only through static factory
 * methods, so each outcome sets a consistent mix of fields. Success carries a pass, fail or
 * request-change value, and Id ties the outcome to its rule. The two flags mark rules skipped as
 * disabled or not applicable, while ExtendedReason and Exception explain failures. Private setters
 * mean callers can read a result but cannot alter it once a factory returns it.
 */
using System;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class PasswordRuleCheckResult
    {
        /// <summary>
        /// Virtual, so a derived type may override what Success reports.
        /// </summary>
        public virtual PasswordRuleResultValue Success { get; private set; }
        public PasswordRuleKeys Id { get; private set; }
        public bool NotApplicable { get; private set; }
        public bool NotEnabled { get; private set; }
        public Exception Exception { get; private set; }
        public PasswordRuleFailReason ExtendedReason { get; private set; }
        public static PasswordRuleCheckResult Pass(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Success = PasswordRuleResultValue.Pass,
                Id = id,
                NotApplicable = false,
                NotEnabled = false
            };
        }

        /// <summary>
        /// Plain failure with reason None, for callers that have no further detail.
        /// </summary>
        public static PasswordRuleCheckResult Fail(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Success = PasswordRuleResultValue.Fail,
                Id = id,
                ExtendedReason = PasswordRuleFailReason.None,
                NotApplicable = false,
                NotEnabled = false
            };
        }

        public static PasswordRuleCheckResult Fail(PasswordRuleKeys id, PasswordRuleFailReason reason)
        {
            return new PasswordRuleCheckResult
            {
                Success = PasswordRuleResultValue.Fail,
                Id = id,
                ExtendedReason = reason,
                NotApplicable = false,
                NotEnabled = false
            };
        }

        /// <summary>
        /// Wraps a thrown exception, as MinimumRequiredCharactersRule.CheckImpl does, and marks
        /// ExtendedReason as Exception so callers can tell it apart from a validation failure.
        /// </summary>
        public static PasswordRuleCheckResult Fail(PasswordRuleKeys id, Exception exception)
        {
            return new PasswordRuleCheckResult
            {
                Id = id,
                Exception = exception,
                NotApplicable = false,
                NotEnabled = false,
                ExtendedReason = PasswordRuleFailReason.Exception
            };
        }

        /// <summary>
        /// Counts as a pass but sets NotEnabled, so reports can tell a switched-off rule from one
        /// the password actually met.
        /// </summary>
        public static PasswordRuleCheckResult PassNotEnabled(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Id = id,
                Success = PasswordRuleResultValue.Pass,
                Exception = null,
                NotApplicable = false,
                NotEnabled = true
            };
        }

        /// <summary>
        /// Same as a pass, but sets NotApplicable for a rule that does not cover the current
        /// context.
        /// </summary>
        public static PasswordRuleCheckResult PassNotApplicable(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Id = id,
                Success = PasswordRuleResultValue.Pass,
                Exception = null,
                NotApplicable = true,
                NotEnabled = false
            };
        }
        public static PasswordRuleCheckResult PassRequireChangeNewRuleset(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Id = id,
                Success = PasswordRuleResultValue.PassRequestChangeNewRuleset,
                Exception = null,
                NotApplicable = true,
                NotEnabled = false
            };
        }

        /// <summary>
        /// A pass that asks for a password change because the old one expired; of the
        /// request-change factories, only this one also sets ExtendedReason, to Expired.
        /// </summary>
        public static PasswordRuleCheckResult PassRequireChangeExpired(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Id = id,
                Success = PasswordRuleResultValue.PassRequestChangeExpired,
                ExtendedReason = PasswordRuleFailReason.Expired,
                Exception = null,
                NotApplicable = true,
                NotEnabled = false
            };
        }

        public static PasswordRuleCheckResult PassRequireChangeMustChange(PasswordRuleKeys id)
        {
            return new PasswordRuleCheckResult
            {
                Id = id,
                Success = PasswordRuleResultValue.PassRequestChangeMustChange,
                Exception = null,
                NotApplicable = true,
                NotEnabled = false
            };
        }
    }
}
