/*
 * Records the outcome of a password change. A new result reports Succeeded as false until Succeed
 * is called, and each of the three methods sets the flag and one payload without clearing the
 * others.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
    using System;
    using Galdalin.Engagement.BL.Features.PasswordRules;

    public class PasswordChangeResult
    {
        public bool Succeeded { get; private set; }
        
        public PasswordData PasswordData { get; private set; }
        
        public PasswordValidationResults ValidationResults { get; private set; }

        public Exception Exception { get; private set; }

        /// <summary>
        /// Used when the rules reject the password; PasswordManager returns this before anything is
        /// stored.
        /// </summary>
        public void FailValidation(PasswordValidationResults validationResult)
        {
            this.Succeeded = false;
            this.ValidationResults = validationResult;
        }

        public void Succeed(PasswordData passwordData)
        {
            this.Succeeded = true;
            this.PasswordData = passwordData;
        }

        public void Fail(Exception exception)
        {
            this.Succeeded = false;
            this.Exception = exception;
        }
    }
}
