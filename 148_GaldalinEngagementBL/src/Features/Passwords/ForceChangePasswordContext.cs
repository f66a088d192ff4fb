/*
 * Carries the inputs for an administrative password reset, fixed once constructed;
 * PasswordManager.ForceChange copies every value into a CreatePasswordContext and adds the default
 * algorithm, current ruleset version and ruleset type itself.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
    using System;
    using Galdalin.Engagement.BL.Features.PasswordRules;

    public class ForceChangePasswordContext
    {
        /// <summary>
        /// Stores each argument as given, with no checks for null or empty values.
        /// </summary>
        public ForceChangePasswordContext(string userId, string password, DateTime? expiresAfter, PasswordMustChangeWhen mustChangeWhen, DateTime lastChangedDate, PasswordRulesetCaseSensitivity caseSensitivity, ForceChangeReason reason)
        {
            this.Reason = reason;
            this.UserId = userId;
            this.Password = password;
            this.ExpiresAfter = expiresAfter;
            this.MustChangeWhen = mustChangeWhen;
            this.LastChangedDate = lastChangedDate;
            this.CaseSensitivity = caseSensitivity;
        }

        public ForceChangeReason Reason { get; }

        public string UserId { get; }

        public string Password { get; }
        
        /// <summary>
        /// Nullable; the value is handed on unchanged to the CreatePasswordContext built from this
        /// object.
        /// </summary>
        public DateTime? ExpiresAfter { get; }
        
        public PasswordMustChangeWhen MustChangeWhen { get; }

        public DateTime LastChangedDate { get; }

        public PasswordRulesetCaseSensitivity CaseSensitivity { get; }
    }
}
